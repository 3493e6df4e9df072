/*
 * Holds the UpdateListItem activity's settings; DataList is created with the binder and has no
 * setter, so cell values are added to that one collection.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateListItem activity.</summary>
    public class UpdateListItemBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public ObservableCollection<CellDataConstruct> DataList { get; } = new ObservableCollection<CellDataConstruct>();
    }
}
