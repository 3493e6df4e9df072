using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// A list view that sorts its view by the column whose header is clicked; a second click on the
    /// same header reverses the order. A column sorts by the path of its DisplayMemberBinding.
    /// </summary>
    public class SortableListView : ListView
    {
        public SortableListView()
        {
            AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(OnHeaderClick));
        }

        private void OnHeaderClick(object sender, RoutedEventArgs e)
        {
            string path = ((e.OriginalSource as GridViewColumnHeader)?.Column?.DisplayMemberBinding as Binding)?.Path?.Path;
            if (string.IsNullOrEmpty(path)) return;
            ListSortDirection direction = Items.SortDescriptions.Count == 1 && Items.SortDescriptions[0].PropertyName == path
                && Items.SortDescriptions[0].Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            Items.SortDescriptions.Clear();
            Items.SortDescriptions.Add(new SortDescription(path, direction));
        }
    }
}
