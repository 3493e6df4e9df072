namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the BackupSite activity.</summary>
    public class BackupSiteBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public string BackupFile { get; set; }
        public bool Overwrite { get; set; }
    }
}
