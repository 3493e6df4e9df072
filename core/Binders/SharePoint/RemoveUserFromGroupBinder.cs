/*
 * Holds the RemoveUserFromGroup activity's settings: a group id, a UserFilter choice and the user
 * text, each a plain settable property.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the RemoveUserFromGroup activity.</summary>
    public class RemoveUserFromGroupBinder : CreateSessionBinder
    {
        public string GroupId { get; set; }
        public UserFilter Filter { get; set; }
        public string User { get; set; }
    }
}
