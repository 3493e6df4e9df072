namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CancelWorkflow activity.</summary>
    public class CancelWorkflowBinder : CreateSessionBinder
    {
        public string InstanceID { get; set; }
    }
}
