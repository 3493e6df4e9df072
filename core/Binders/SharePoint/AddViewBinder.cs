/*
 * Holds a view's list, name, columns, row limit, default flag and query, with the connection
 * details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the AddView activity.</summary>
    public class AddViewBinder : CreateSessionBinder
    {
        public string List { get; set; }
        public string View { get; set; }
        public string Columns { get; set; }
        /// <summary>
        /// Kept as text, so any value, numeric or not, saves and loads unchanged.
        /// </summary>
        public string RowLimit { get; set; }
        public bool IsDefault { get; set; }
        public string Query { get; set; }
    }
}
