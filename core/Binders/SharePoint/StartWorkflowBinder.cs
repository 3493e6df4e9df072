/*
 * Holds the StartWorkflow activity's settings and, through IMultiObjectBinder, exposes its
 * workflow parameters; that collection is created once per binder and has no setter, so only its
 * contents change, each change raising the collection's notifications.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Data;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the StartWorkflow activity.</summary>
    public class StartWorkflowBinder : CreateSessionBinder, IMultiObjectBinder
    {
        public int WorkflowType { get; set; }
        public string WorkflowName { get; set; }
        public string List { get; set; }
        public string ItemID { get; set; }
        public string ResultVariable { get; set; }
        public ObservableCollection<Parameter> WorkflowParameters { get; } = new ObservableCollection<Parameter>();
    }
}
