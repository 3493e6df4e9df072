/*
 * Holds the list, item, attachment, local destination and overwrite flag for downloading an
 * attachment, with the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DownloadAttachment activity.</summary>
    public class DownloadAttachmentBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public string Attachment { get; set; }
        public string Destination { get; set; }
        /// <summary>
        /// Saved as True or False by invariant formatting.
        /// </summary>
        public bool Overwrite { get; set; }
    }
}
