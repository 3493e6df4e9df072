/*
 * Holds the UpdateUserAlert activity's settings: site and user selection, the alert's ID and
 * title, and enum choices for its type, event and frequency; it derives from ActivityBinder.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateUserAlert activity.</summary>
    public class UpdateUserAlertBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public UserAlertFilter UserFilter { get; set; }
        public string User { get; set; }
        public string ID { get; set; }
        public string Title { get; set; }
        public UserAlertType UserAlertType { get; set; }
        public UserAlertEvent UserAlertEvent { get; set; }
        public UserAlertFrequency UserAlertFrequency { get; set; }
    }
}
