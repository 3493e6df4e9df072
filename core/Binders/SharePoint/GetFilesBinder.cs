/*
 * Holds the library, query, result dataset and column-rename flag for listing files, along with
 * the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetFiles activity.</summary>
    public class GetFilesBinder : CreateSessionBinder
    {
        public string DocLibraryTitle { get; set; }
        public string Query { get; set; }
        public string ResultDataset { get; set; }
        public bool ColumnRename { get; set; }
    }
}
