namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteGroup activity.</summary>
    public class DeleteGroupBinder : CreateSessionBinder
    {
        public string GroupId { get; set; }
    }
}
