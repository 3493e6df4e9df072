/*
 * Holds the RemoveListItem activity's settings: the list title, a ListItemFilter choice, and query
 * and item id text, all kept as plain strings.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the RemoveListItem activity.</summary>
    public class RemoveListItemBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public ListItemFilter Filter { get; set; }
        public string Query { get; set; }
        public string ListItemIds { get; set; }
    }
}
