namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the TerminateWorkflow activity.</summary>
    public class TerminateWorkflowBinder : CreateSessionBinder
    {
        public string InstanceID { get; set; }
    }
}
