namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteFile activity.</summary>
    public class DeleteFileBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
    }
}
