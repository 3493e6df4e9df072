/*
 * Holds a new list's title, description, template, quick-launch choice, three feature switches and
 * its columns, with the connection details.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Actions.Lists;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateList activity.</summary>
    public class CreateListBinder : CreateSessionBinder
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Saved by enum name; Load parses it case-insensitively.
        /// </summary>
        public ListTemplateType TemplateType { get; set; }
        public QuickLaunchOption QuickLaunchOption { get; set; }
        public bool EnableVersioning { get; set; }
        public bool EnableAttachments { get; set; }
        public bool EnableFolderCreation { get; set; }
        /// <summary>
        /// Get-only, so it is saved as rows, one per column, each row holding that column's
        /// read-write public properties. Load clears it and refills it only when rows exist.
        /// </summary>
        public ObservableCollection<ColumnConstruct> FieldList { get; } = new ObservableCollection<ColumnConstruct>();
    }
}
