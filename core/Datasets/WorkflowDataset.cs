namespace BelveNex.Plugins.SharePoint.Datasets
{
    /// <summary>A workflow association of a site or list.</summary>
    public class WorkflowDataset
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
