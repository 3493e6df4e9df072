namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the GetRoles activity.</summary>
    public class GetRolesBinder : CreateSessionBinder
    {
        public string ResultDataset { get; set; }
    }
}
