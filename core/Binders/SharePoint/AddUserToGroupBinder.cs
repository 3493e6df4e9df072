/*
 * Holds the group, title, login name and e-mail used to add a user to a group, along with the
 * connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the AddUserToGroup activity.</summary>
    public class AddUserToGroupBinder : CreateSessionBinder
    {
        public string GroupId { get; set; }
        public string Title { get; set; }
        public string LoginName { get; set; }
        public string Email { get; set; }
    }
}
