namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteView activity.</summary>
    public class DeleteViewBinder : CreateSessionBinder
    {
        public string List { get; set; }
        public string View { get; set; }
    }
}
