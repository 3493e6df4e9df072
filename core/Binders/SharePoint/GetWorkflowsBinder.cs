/*
 * Holds the GetWorkflows activity's settings as plain properties, alongside those inherited from
 * CreateSessionBinder.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetWorkflows activity.</summary>
    public class GetWorkflowsBinder : CreateSessionBinder
    {
        public int WorkflowType { get; set; }
        public string List { get; set; }
        public string ResultDataset { get; set; }
    }
}
