namespace BelveNex.Plugins.SharePoint
{
    /// <summary>The SharePoint plug-in that the host loads.</summary>
    public class SharePointPlugin { }
}
