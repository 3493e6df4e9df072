/*
 * Holds the list, item and result dataset for listing an item's attachments, along with the
 * connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetAttachments activity.</summary>
    public class GetAttachmentsBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public string ResultDataset { get; set; }
    }
}
