/*
 * Holds the list, item and attachment name for removing an attachment, along with the inherited
 * connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteAttachment activity.</summary>
    public class DeleteAttachmentBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public string Attachment { get; set; }
    }
}
