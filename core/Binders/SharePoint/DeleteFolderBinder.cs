namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteFolder activity.</summary>
    public class DeleteFolderBinder : CreateSessionBinder
    {
        public string Folder { get; set; }
    }
}
