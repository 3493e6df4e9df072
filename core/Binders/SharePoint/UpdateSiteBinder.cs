namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateSite activity.</summary>
    public class UpdateSiteBinder : CreateSessionBinder
    {
        /// <summary>The site that txtSiteUrl names; SiteUrl is the session's own site.</summary>
        public string TargetSiteUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
