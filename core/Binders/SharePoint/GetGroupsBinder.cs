namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetGroups activity.</summary>
    public class GetGroupsBinder : CreateSessionBinder
    {
        public string ResultDataset { get; set; }
    }
}
