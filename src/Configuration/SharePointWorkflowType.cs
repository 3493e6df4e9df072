namespace BelveNex.Plugins.SharePoint.UI.Configuration
{
    /// <summary>What a workflow is started on: the site, or a list item. StartWorkflow compares cmbWorkflowType.SelectedIndex with it.</summary>
    public enum SharePointWorkflowType { Site, ListItem }
}
