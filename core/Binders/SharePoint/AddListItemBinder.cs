/*
 * Holds the target list and the new item's cell values, saved together with the connection details
 * inherited from CreateSessionBinder.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the AddListItem activity.</summary>
    public class AddListItemBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        /// <summary>
        /// Saved as rows, one per cell, each row holding the cell's read-write public properties.
        /// Load clears and refills it only when the parameter has rows.
        /// </summary>
        public ObservableCollection<CellDataConstruct> DataList { get; } = new ObservableCollection<CellDataConstruct>();
    }
}
