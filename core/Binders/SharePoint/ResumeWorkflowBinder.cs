namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the ResumeWorkflow activity.</summary>
    public class ResumeWorkflowBinder : CreateSessionBinder
    {
        public string InstanceID { get; set; }
    }
}
