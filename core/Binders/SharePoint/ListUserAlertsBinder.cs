/*
 * Carries the ListUserAlerts activity's settings: a site URL, a UserAlertFilter choice with its
 * user text, and the result dataset's name.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the ListUserAlerts activity.</summary>
    public class ListUserAlertsBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public UserAlertFilter UserFilter { get; set; }
        public string User { get; set; }
        public string ResultDataset { get; set; }
    }
}
