namespace BelveNex.Plugins.SharePoint.Actions
{
    /// <summary>The SharePoint action, whose activities the plug-in's panes edit.</summary>
    public class SharePointAction { }
}
