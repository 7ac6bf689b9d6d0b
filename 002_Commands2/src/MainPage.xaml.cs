/*
 * Page set as root visual at startup; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Commands2
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
