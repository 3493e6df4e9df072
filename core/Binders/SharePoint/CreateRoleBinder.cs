using System;
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateRole activity.</summary>
    public class CreateRoleBinder : CreateSessionBinder
    {
        public string RoleName { get; set; }
        public string Description { get; set; }
        public string Order { get; set; }
        /// <summary>A comma list of PermissionKind names, or an expression.</summary>
        public string Permission { get; set; }
        /// <summary>The permissions the check box list offers.</summary>
        public Type PermissionType => typeof(PermissionKind);
    }
}
