/*
 * Holds the list, query, result dataset and column-rename flag for reading list items, along with
 * the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetListItems activity.</summary>
    public class GetListItemsBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string Query { get; set; }
        public string ResultDataset { get; set; }
        public bool ColumnRename { get; set; }
    }
}
