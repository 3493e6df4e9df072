using System.Xml.Serialization;
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The host details of a SharePoint connection: the CreateSession activity's settings, and those
    /// of every activity whose pane holds a session control. The browsers keep saved connections with it.</summary>
    public class CreateSessionBinder : SessionControlBinder
    {
        public string SiteName { get; set; }
        public string SiteNotes { get; set; }
        public ServerType ServerVersion { get; set; }
        public string SiteUrl { get; set; }
        public ObjectModelAuthMode ObjAuthMode { get; set; }
        public SharePointOnlineAuthMode SPOAuthMode { get; set; }
        public WebServiceAuthMode WebAuthMode { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public AzureEnvironment AzureEnv { get; set; }
        public string AADTenantId { get; set; }
        public string AADClientId { get; set; }
        public string AADCertificate { get; set; }
        public string AADCertificatePassword { get; set; }
        public string Certificate { get; set; }
        public bool IgnoreServerCertificate { get; set; }
        public string Timeout { get; set; }
        public ProxyType ProxyType { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public bool UseAuth { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }

        /// <summary>Set by the browsers, whose connections need a site name but no session name.</summary>
        [XmlIgnore]
        public bool BrowserMode { get; set; }

        /// <summary>The name of the sign-in mode the chosen version uses.</summary>
        public string AuthType => ServerVersion == ServerType.SharePoint2010 ? ObjAuthMode.ToString()
            : ServerVersion == ServerType.SharePointOnline ? SPOAuthMode.ToString() : WebAuthMode.ToString();

        // The values as the connection uses them.
        public string RSiteUrl => SiteUrl;
        public string RUserName => UserName;
        public string RUserPassword => UserPassword;
        public string RDomain => Domain;
    }
}
