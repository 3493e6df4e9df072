/*
 * Holds the RenameFolder activity's settings: library title, folder, new folder name and URL, each
 * kept as plain text.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the RenameFolder activity.</summary>
    public class RenameFolderBinder : CreateSessionBinder
    {
        public string DocLibraryTitle { get; set; }
        public string Folder { get; set; }
        public string NewFolder { get; set; }
        public string Url { get; set; }
    }
}
