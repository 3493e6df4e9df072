/*
 * Holds the RestoreSite activity's settings; DefaultCD and SpecifiedCD are independent booleans
 * here, so nothing in this class keeps exactly one of them true.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the RestoreSite activity.</summary>
    public class RestoreSiteBinder : ActivityBinder
    {
        public string SiteURL { get; set; }
        public string RestoreURL { get; set; }
        public bool Overwrite { get; set; }
        public string BackupFile { get; set; }
        public bool DefaultCD { get; set; }
        public bool SpecifiedCD { get; set; }
        public string ContentDatabase { get; set; }
    }
}
