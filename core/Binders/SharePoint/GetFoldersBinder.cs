/*
 * Holds the library, result dataset and column-rename flag for listing folders, along with the
 * connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetFolders activity.</summary>
    public class GetFoldersBinder : CreateSessionBinder
    {
        public string LibraryTitle { get; set; }
        public string ResultDataset { get; set; }
        public bool ColumnRename { get; set; }
    }
}
