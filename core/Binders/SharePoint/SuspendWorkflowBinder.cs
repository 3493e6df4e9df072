namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the SuspendWorkflow activity.</summary>
    public class SuspendWorkflowBinder : CreateSessionBinder
    {
        public string InstanceID { get; set; }
    }
}
