namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CopyFile activity.</summary>
    public class CopyFileBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
        public string Destination { get; set; }
        public bool Overwrite { get; set; }
    }
}
