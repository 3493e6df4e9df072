namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteList activity.</summary>
    public class DeleteListBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
    }
}
