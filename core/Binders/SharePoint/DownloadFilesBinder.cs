/*
 * Holds the settings for downloading one file or many: remote and local paths, a result dataset,
 * URL, destination and overwrite or date conditions.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DownloadFiles activity.</summary>
    public class DownloadFilesBinder : CreateSessionBinder
    {
        /// <summary>
        /// Single and Multiple are saved as separate True/False values; Load sets each one only
        /// from its own entry.
        /// </summary>
        public bool Single { get; set; }
        public bool Multiple { get; set; }
        public string RemoteFile { get; set; }
        public string LocalFile { get; set; }
        public string ResultDataset { get; set; }
        public string FileUrl { get; set; }
        public string Destination { get; set; }
        public bool Overwrite { get; set; }
        public bool IfNewerThan { get; set; }
        public bool IfOlderThan { get; set; }
    }
}
