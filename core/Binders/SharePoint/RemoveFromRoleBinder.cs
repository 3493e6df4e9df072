/*
 * Holds the RemoveFromRole activity's settings as plain properties; User starts as true and Group
 * as false, so only User is set on a new binder.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the RemoveFromRole activity.</summary>
    public class RemoveFromRoleBinder : CreateSessionBinder
    {
        public int AddTo { get; set; }
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public bool User { get; set; } = true;
        public bool Group { get; set; }
        public string Add { get; set; }
    }
}
