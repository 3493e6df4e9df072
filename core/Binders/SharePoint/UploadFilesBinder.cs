/*
 * Holds the UploadFiles activity's settings; Single and Multiple, and IfNewerThan and IfOlderThan,
 * are separate booleans that nothing here keeps exclusive. MetatagList is created with the binder
 * and has no setter, so entries are added to it rather than a new collection assigned.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UploadFiles activity.</summary>
    public class UploadFilesBinder : CreateSessionBinder
    {
        public bool Single { get; set; }
        public bool Multiple { get; set; }
        public string LocalFile { get; set; }
        public string RemoteFile { get; set; }
        public string ResultDataset { get; set; }
        public string Source { get; set; }
        public string FileUrl { get; set; }
        public bool Overwrite { get; set; }
        public bool IfNewerThan { get; set; }
        public bool IfOlderThan { get; set; }
        public ObservableCollection<MetatagConstruct> MetatagList { get; } = new ObservableCollection<MetatagConstruct>();
    }
}
