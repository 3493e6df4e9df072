/*
 * Holds the UpdateList activity's settings: text values, three ChangeOption switches, a
 * QuickLaunchOption and a column list.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Actions.Lists;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateList activity.</summary>
    public class UpdateListBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string Description { get; set; }
        public string NewTitle { get; set; }
        public QuickLaunchOption QuickLaunchOption { get; set; }
        public string RemoveFields { get; set; }
        public ChangeOption EnableAttachments { get; set; }
        public ChangeOption EnableVersioning { get; set; }
        public ChangeOption EnableFolderCreation { get; set; }
        /// <summary>
        /// Created with the binder and get-only, so it is never null; callers add or remove
        /// ColumnConstruct entries instead of replacing the collection.
        /// </summary>
        public ObservableCollection<ColumnConstruct> FieldList { get; } = new ObservableCollection<ColumnConstruct>();
    }
}
