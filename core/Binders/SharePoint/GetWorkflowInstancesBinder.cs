/*
 * Holds the scope, list, item, workflow ID and result dataset for listing workflow instances,
 * along with the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetWorkflowInstances activity.</summary>
    public class GetWorkflowInstancesBinder : CreateSessionBinder
    {
        /// <summary>
        /// Saved as a number; text that is not an integer makes Load throw.
        /// </summary>
        public int WorkflowScope { get; set; }
        public string List { get; set; }
        public string ItemID { get; set; }
        public string WorkflowID { get; set; }
        public string ResultDataset { get; set; }
    }
}
