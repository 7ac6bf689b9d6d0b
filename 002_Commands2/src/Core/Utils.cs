using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Commands2.Core
{
    public static class Utils
    {
        /// <summary>
        /// Closes the context menu unless it was opened over a grid row;
        /// otherwise selects that row and makes the clicked cell current.
        /// </summary>
        public static void GridContextMenuOpened(object sender, RoutedEventArgs e)
        {
            // The sender must be a RadContextMenu; any other sender throws InvalidCastException.
            var menu = (RadContextMenu)sender;
            var clickedRow = menu.GetClickedElement<GridViewRow>();
            if (clickedRow == null)
            {
                // A menu opened over headers or empty grid space is closed at once, so it only
                // shows for a row.
                menu.IsOpen = false;
                return;
            }
            
            // The row under the pointer becomes selected and current before any menu item runs.
            clickedRow.IsSelected = clickedRow.IsCurrent = true;

            var clickedCell = menu.GetClickedElement<GridViewCell>();
            if (clickedCell != null)
            {
                clickedCell.IsCurrent = true;
            }
        }
    }
}
