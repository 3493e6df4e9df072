namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UpdateGroup activity.</summary>
    public class UpdateGroupBinder : CreateSessionBinder
    {
        public string GroupId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
