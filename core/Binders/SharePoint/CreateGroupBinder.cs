/*
 * Holds a new group's title, description and role type, along with the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateGroup activity.</summary>
    public class CreateGroupBinder : CreateSessionBinder
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Kept as text, not as an enum, so it saves and loads unchanged.
        /// </summary>
        public string RoleType { get; set; }
    }
}
