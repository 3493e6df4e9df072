namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetUsers activity.</summary>
    public class GetUsersBinder : CreateSessionBinder
    {
        public string GroupId { get; set; }
        public string ResultDataset { get; set; }
    }
}
