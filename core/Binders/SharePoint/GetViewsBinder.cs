namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetViews activity.</summary>
    public class GetViewsBinder : CreateSessionBinder
    {
        public string List { get; set; }
        public string ResultDataset { get; set; }
    }
}
