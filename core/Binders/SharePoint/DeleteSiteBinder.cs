namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteSite activity.</summary>
    public class DeleteSiteBinder : CreateSessionBinder
    {
        /// <summary>The site that txtSiteUrl names; SiteUrl is the session's own site.</summary>
        public string TargetSiteUrl { get; set; }
    }
}
