using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Constructs
{
    /// <summary>A row of the browsers: a list, library, template, workflow, folder (Type 1) or file.</summary>
    public class ItemConstruct
    {
        public string Name { get; set; }
        public int Type { get; set; }
        public long Size { get; set; }
        public string Path { get; set; }
        public string Description { get; set; }
    }

    /// <summary>A list column as the browsers and grids read it.</summary>
    public class FieldConstruct
    {
        public string InternalName { get; set; }
        public string ColumnName { get; set; }
        public string Type { get; set; }
        public string Required { get; set; }
    }

    /// <summary>How to reach a proxy.</summary>
    public class ProxyConstruct
    {
        public ProxyType Type { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>Everything a client needs to connect to a site.</summary>
    public class ServerConstruct
    {
        public string SiteURL { get; set; }
        public ServerType Version { get; set; }
        /// <summary>The name of the sign-in mode of the chosen version (object model or web service).</summary>
        public string AuthenticationMode { get; set; }
        public SharePointOnlineAuthMode SPOAuthMode { get; set; }
        public bool IgnoreServerCertificate { get; set; }
        public string Certificate { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DomainName { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public AzureEnvironment AzureEnvironment { get; set; }
        public string AADTenantId { get; set; }
        public string AADClientId { get; set; }
        public string AADCertificate { get; set; }
        public string AADCertificatePassword { get; set; }
        public int Timeout { get; set; }
        public ProxyConstruct Proxy { get; set; }
    }

    /// <summary>A field name and value of a list item.</summary>
    public class CellDataConstruct
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A column definition of a new or updated list.</summary>
    public class ColumnConstruct
    {
        public string Value { get; set; }
    }

    /// <summary>A column value given to an uploaded file.</summary>
    public class MetatagConstruct
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One permission of the checked combo box.</summary>
    public class PermissionDataObject
    {
        public object EnumValue { get; set; }
        public string DisplayString { get; set; }
        public bool IsChecked { get; set; }
    }
}
