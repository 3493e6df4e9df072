/*
 * Holds a user alert's site, user, title, watched list or item, events and frequency. It derives
 * directly from ActivityBinder, so it saves no connection details.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateUserAlert activity.</summary>
    public class CreateUserAlertBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        /// <summary>
        /// Says whether User holds a login name or an e-mail; saved by enum name.
        /// </summary>
        public UserAlertFilter UserFilter { get; set; }
        public string User { get; set; }
        public string Title { get; set; }
        public UserAlertType UserAlertType { get; set; }
        public string List { get; set; }
        public string ItemID { get; set; }
        public UserAlertEvent UserAlertEvent { get; set; }
        /// <summary>
        /// Like the other enums here, it is saved by name and parsed case-insensitively on Load.
        /// </summary>
        public UserAlertFrequency UserAlertFrequency { get; set; }
    }
}
