using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>Where an activity's session comes from: its own host details, or an existing session by name.</summary>
    public class SessionControlBinder : ActivityBinder
    {
        public Provider ProviderType { get; set; }
        /// <summary>The session the activity opens (host details) or uses (an existing session).</summary>
        public string Session { get; set; }
    }
}
