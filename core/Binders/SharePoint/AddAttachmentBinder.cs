/*
 * Holds the list, item and attachment name for adding an attachment, along with the inherited
 * connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the AddAttachment activity.</summary>
    public class AddAttachmentBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public string Attachment { get; set; }
    }
}
