/*
 * Holds the library, folder name and URL for a new folder, along with the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateFolder activity.</summary>
    public class CreateFolderBinder : CreateSessionBinder
    {
        public string DocLibraryTitle { get; set; }
        public string Folder { get; set; }
        public string Url { get; set; }
    }
}
