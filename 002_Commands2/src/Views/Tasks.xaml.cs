using System.Windows.Controls;
using Commands2.Core;
using Commands2.ViewModels;

namespace Commands2.Views
{
    public partial class Tasks : UserControl
    {
        public Tasks()
        {
            InitializeComponent();

            // Each view instance gets its own view model, which starts loading categories right
            // away.
            DataContext = new TasksViewModel();
        }

        /// <summary>
        /// Closes the grid's context menu unless it was opened over a row;
        /// otherwise selects that row and cell.
        /// </summary>
        private void GridContextMenuOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Forwards the grid menu's Opened event to the shared handler in Utils.
            Utils.GridContextMenuOpened(sender, e);
        }
    }
}
