/*
 * Holds the UpdateView activity's settings; RowLimit stays text like the other fields, and
 * IsDefault is a ChangeOption rather than a bool.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateView activity.</summary>
    public class UpdateViewBinder : CreateSessionBinder
    {
        public string List { get; set; }
        public string View { get; set; }
        public string NewView { get; set; }
        public string Columns { get; set; }
        public string RowLimit { get; set; }
        public ChangeOption IsDefault { get; set; }
        public string Query { get; set; }
    }
}
