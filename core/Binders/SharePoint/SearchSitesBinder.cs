/*
 * Holds the SearchSites activity's settings; RowLimit is kept as text, not a number, so nothing
 * here checks that it is numeric.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the SearchSites activity.</summary>
    public class SearchSitesBinder : CreateSessionBinder
    {
        public string Query { get; set; }
        public string ResultDataset { get; set; }
        public string RowLimit { get; set; }
        public bool TrimDuplicates { get; set; }
    }
}
