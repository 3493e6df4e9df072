namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetSites activity.</summary>
    public class GetSitesBinder : CreateSessionBinder
    {
        public string ResultDataset { get; set; }
    }
}
