namespace BelveNex.Plugins.SharePoint.Data
{
    /// <summary>A named, typed value handed to a workflow.</summary>
    public class Parameter
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
