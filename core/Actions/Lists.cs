namespace BelveNex.Plugins.SharePoint.Actions.Lists
{
    /// <summary>The template a new list is made from.</summary>
    public enum ListTemplateType { GenericList, DocumentLibrary, Survey, Links, Announcements, Contacts, Events, Tasks, DiscussionBoard, PictureLibrary }

    /// <summary>Whether a list shows on the site's quick launch.</summary>
    public enum QuickLaunchOption { Default, On, Off }
}
