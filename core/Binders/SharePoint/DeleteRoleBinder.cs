namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DeleteRole activity.</summary>
    public class DeleteRoleBinder : CreateSessionBinder
    {
        public string RoleName { get; set; }
    }
}
