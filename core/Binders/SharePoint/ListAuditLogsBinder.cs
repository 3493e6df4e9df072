namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the ListAuditLogs activity.</summary>
    public class ListAuditLogsBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public string ResultDataset { get; set; }
    }
}
