using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Client;
using BelveNex.Plugins.SharePoint.Constructs;
using SharePointSite;
using Xunit;

namespace BelveNex.Plugins.SharePoint.Tests
{
    /// <summary>The stand-in site on a free loopback port, serving a folder made here; also the app-only login service.</summary>
    public sealed class SiteFixture : IDisposable
    {
        public SiteFixture()
        {
            // Each fixture gets its own new temporary folder, whose top-level folders Documents
            // and Archive become the libraries.
            Folder = Directory.CreateTempSubdirectory("sharepoint-site-").FullName;
            Directory.CreateDirectory(Path.Combine(Folder, "Documents", "Reports"));
            Directory.CreateDirectory(Path.Combine(Folder, "Archive"));
            // "hello" is 5 bytes and "a,b\n" is 4 bytes, which are the sizes
            // ALibraryRootAndASubfolder expects.
            File.WriteAllText(Path.Combine(Folder, "Documents", "readme.txt"), "hello");
            File.WriteAllText(Path.Combine(Folder, "Documents", "Reports", "q1.csv"), "a,b\n");

            using RSA key = RSA.Create(2048);
            using X509Certificate2 certificate = new CertificateRequest("CN=app", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            CertificateFile = Path.Combine(Folder, "app.pfx");
            // The PFX password "pfx-pw" is the value the app-only test passes as
            // AADCertificatePassword.
            File.WriteAllBytes(CertificateFile, certificate.Export(X509ContentType.Pfx, "pfx-pw"));

            // The raw string uses $$, so {{...}} inserts the real thumbprint for cert-app and
            // single braces stay JSON. other-cert-app gets a thumbprint that cannot match the
            // fixture certificate. secret-app has no tenant, so any tenant in the path is
            // accepted. public-app has a tenant but no secret or thumbprint.
            File.WriteAllText(Path.Combine(Folder, "site.json"), $$"""
                {
                  "accounts": [ { "user": "alice", "password": "pw", "domain": "CONTOSO" }, { "user": "bob@contoso.com", "password": "pw" } ],
                  "apps": [
                    { "clientId": "secret-app", "secret": "s3cret" },
                    { "clientId": "cert-app", "tenant": "contoso", "thumbprint": "{{certificate.Thumbprint}}" },
                    { "clientId": "other-cert-app", "thumbprint": "00112233445566778899AABBCCDDEEFF00112233" },
                    { "clientId": "public-app", "tenant": "contoso" }
                  ],
                  "lists": [
                    { "title": "Tasks", "description": "Team tasks", "template": 107,
                      "fields": [ { "name": "Title", "title": "Title", "required": true }, { "name": "DueDate", "title": "Due date", "type": "DateTime" } ],
                      "workflows": [ { "name": "Approval", "description": "Approves a task" } ] }
                  ],
                  "templates": [ { "name": "STS#0", "title": "Team Site" }, { "name": "BLOG#0", "title": "Blog" } ],
                  "workflows": [ { "name": "Site cleanup" } ]
                }
                """);
            Site = new StandInSite(Folder);
            // LoginUrl is static, so this setting reaches every ObjectModelClient in the test
            // process, not only those made here.
            ObjectModelClient.LoginUrl = Site.Url;
        }

        public string Folder { get; }
        public string CertificateFile { get; }
        public StandInSite Site { get; }

        public void Dispose()
        {
            Site.Dispose();
            // The site is stopped first, and only then is the folder deleted recursively,
            // including the PFX file and site.json.
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>Both clients against the stand-in site, over REST (2010, Online) and SOAP (2007).</summary>
    public class ClientTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture fixture;

        public ClientTests(SiteFixture fixture)
        {
            this.fixture = fixture;
        }

        private ISharePoint Client(ServerConstruct server)
        {
            // Url has no closing slash, so one is added to form the site URL.
            server.SiteURL = fixture.Site.Url + "/";
            server.Timeout = 10;
            server.Proxy = new ProxyConstruct { Type = ProxyType.Browser };
            // SharePoint 2007 gets the SOAP WebServiceClient; every other version gets the REST
            // ObjectModelClient.
            return server.Version != ServerType.SharePoint2007 ? new ObjectModelClient(server) : (ISharePoint)new WebServiceClient(server);
        }

        private ISharePoint Client(ServerType version, string password = "pw")
        {
            bool online = version == ServerType.SharePointOnline;
            return Client(new ServerConstruct
            {
                Version = version,
                AuthenticationMode = online ? "UserCredentials" : "Windows",
                Username = online ? "bob@contoso.com" : "alice",
                Password = password,
                DomainName = online ? null : "CONTOSO"
            });
        }

        [Theory]
        [InlineData(ServerType.SharePoint2007, "pw", true)]
        [InlineData(ServerType.SharePoint2007, "wrong", false)]
        [InlineData(ServerType.SharePoint2010, "pw", true)]
        [InlineData(ServerType.SharePoint2010, "wrong", false)]
        [InlineData(ServerType.SharePointOnline, "pw", true)]
        [InlineData(ServerType.SharePointOnline, "wrong", false)]
        public void SignInIsAcceptedOrRefused(ServerType version, string password, bool accepted)
        {
            ISharePoint client = Client(version, password);
            // An accepted sign-in must not throw. A refused one must throw
            // UnauthorizedAccessException with "refused" in its message.
            if (accepted) client.ValidateSessionAuthentication();
            else Assert.Contains("refused", Assert.Throws<UnauthorizedAccessException>(client.ValidateSessionAuthentication).Message);
        }

        [Theory]
        [InlineData(ServerType.SharePoint2007)]
        [InlineData(ServerType.SharePoint2010)]
        public void ListsLibrariesColumnsTemplatesAndWorkflows(ServerType version)
        {
            ISharePoint client = Client(version);

            // The titles are sorted before comparing, so the test does not depend on the order the
            // client returns them in.
            Assert.Equal(new[] { "Archive", "Documents" }, client.GetListTitles(true).OrderBy(title => title));
            Assert.Equal("Tasks: Team tasks", client.GetConstructs(false).Select(list => list.Name + ": " + list.Description).Single());
            // Title has no type in site.json and is expected as Text. DueDate has no "required"
            // entry and is expected as false.
            Assert.Equal(new[] { "Title Title Text true", "DueDate Due date DateTime false" },
                client.GetListColumns("Tasks").Select(field => $"{field.InternalName} {field.ColumnName} {field.Type} {field.Required}"));
            Assert.Contains("FileLeafRef", client.GetListColumns("Documents").Select(field => field.InternalName));
            Assert.Equal(new[] { "STS#0", "BLOG#0" }, client.GetSiteTemplates());
            Assert.Equal("Team Site", client.GetSiteTemplateConstruct()[0].Description);
            Assert.Equal("Approval: Approves a task", client.GetWorkflows(WorkflowType.List, "Tasks").Select(w => w.Name + ": " + w.Description).Single());
            // SharePoint 2007 has no site workflows.
            Assert.Equal(version == ServerType.SharePoint2007 ? new string[0] : new[] { "Site cleanup" },
                client.GetWorkflows(WorkflowType.Site, string.Empty).Select(workflow => workflow.Name));
            // An unknown list title must fail with InvalidOperationException, with the title
            // quoted in the message.
            Assert.Contains("'Missing'", Assert.Throws<InvalidOperationException>(() => client.GetListColumns("Missing")).Message);
        }

        [Theory]
        [InlineData(ServerType.SharePoint2007)]
        [InlineData(ServerType.SharePoint2010)]
        public void ALibraryRootAndASubfolder(ServerType version)
        {
            ISharePoint client = Client(version);

            List<ItemConstruct> root = client.GetAllItems("Documents", string.Empty);
            // The folder comes first with Type 1 and size 0, then the file with Type 0 and its 5
            // bytes, so root[0] is Reports.
            Assert.Equal(new[] { "Reports 1 0", "readme.txt 0 5" }, root.Select(item => $"{item.Name} {item.Type} {item.Size}"));
            ItemConstruct file = Assert.Single(client.GetAllItems("Documents", root[0].Path));
            Assert.Equal(("q1.csv", 4L, fixture.Site.Url + "/Documents/Reports/q1.csv"), (file.Name, file.Size, file.Path));
            // Passing the folder by its relative name "Reports" must reach the same single file as
            // passing root[0].Path.
            Assert.Equal(file.Path, Assert.Single(client.GetAllItems("Documents", "Reports")).Path);
        }

        [Theory]
        [InlineData(SharePointOnlineAuthMode.ClientIdAndSecret, "secret-app", "s3cret", true)]
        [InlineData(SharePointOnlineAuthMode.ClientIdAndSecret, "secret-app", "wrong", false)]
        [InlineData(SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret, "cert-app", "contoso", true)]
        [InlineData(SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret, "other-cert-app", "contoso", false)]
        [InlineData(SharePointOnlineAuthMode.AAD3LeggedPassword, "public-app", "contoso", true)]
        [InlineData(SharePointOnlineAuthMode.AAD3LeggedPassword, "public-app", "fabrikam", false)]
        public void AppOnlySignInGetsAToken(SharePointOnlineAuthMode mode, string clientId, string secretOrTenant, bool accepted)
        {
            // In secret mode, the last two InlineData values are the client id and the secret. In
            // the AAD modes they are the client id and the tenant, and only the 2-legged mode also
            // sends the certificate file.
            bool secret = mode == SharePointOnlineAuthMode.ClientIdAndSecret;
            ISharePoint client = Client(new ServerConstruct
            {
                Version = ServerType.SharePointOnline,
                AuthenticationMode = mode.ToString(),
                SPOAuthMode = mode,
                ClientId = secret ? clientId : null,
                ClientSecret = secret ? secretOrTenant : null,
                AADClientId = secret ? null : clientId,
                AADTenantId = secret ? null : secretOrTenant,
                AADCertificate = mode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret ? fixture.CertificateFile : null,
                AADCertificatePassword = "pfx-pw"
            });

            // The refusals for a wrong secret, the other certificate and the fabrikam tenant all
            // quote the client id. An accepted token must be good enough to list the Documents
            // library.
            if (accepted) Assert.Contains("Documents", client.GetListTitles(true));
            else Assert.Contains("'" + clientId + "'", Assert.Throws<UnauthorizedAccessException>(client.ValidateSessionAuthentication).Message);
        }
    }
}
