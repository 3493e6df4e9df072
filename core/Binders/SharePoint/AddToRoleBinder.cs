/*
 * Holds where a role is granted, which role, whether it goes to a user or a group, and the
 * inheritance options, with connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the AddToRole activity.</summary>
    public class AddToRoleBinder : CreateSessionBinder
    {
        /// <summary>
        /// Saved as a plain number, not an enum name, so Load needs integer text here.
        /// </summary>
        public int AddTo { get; set; }
        public string ListTitle { get; set; }
        public string ItemId { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// A new binder starts on User; Load changes this only when the parameter holds a value.
        /// </summary>
        public bool User { get; set; } = true;
        public bool Group { get; set; }
        public string Add { get; set; }
        public bool BreakRoleInheritance { get; set; }
        public bool CopyRoleAssignments { get; set; }
        public bool ClearSubscopes { get; set; }
    }
}
