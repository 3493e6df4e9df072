namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetLists activity.</summary>
    public class GetListsBinder : CreateSessionBinder
    {
        public string ResultDataset { get; set; }
    }
}
