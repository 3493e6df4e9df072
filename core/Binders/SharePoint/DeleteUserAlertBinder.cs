/*
 * Holds the site, user and alert ID for removing a user alert. It has no session details, since it
 * derives directly from ActivityBinder.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteUserAlert activity.</summary>
    public class DeleteUserAlertBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public UserAlertFilter UserFilter { get; set; }
        public string User { get; set; }
        public string ID { get; set; }
    }
}
