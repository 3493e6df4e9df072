/*
 * Each public member builds a REST path under _api/web and hands it to Get, which adds the
 * no-metadata Accept header, adds a bearer token when the connection is app-only, sends through
 * the shared Connection and turns the JSON answer into XML. Collection answers are read as
 * value/item elements, and hidden lists, fields and templates are filtered out by IsTrue. The
 * token is fetched on the first app-only request and kept in a field for every later request of
 * the same client. Failures surface as exceptions from Connection.Send, whose message ErrorOf
 * extracts from either a SharePoint or a login-service error answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Datasets;

namespace BelveNex.Plugins.SharePoint.Client
{
    /// <summary>
    /// Reaches every SharePoint version but 2007 (which WebServiceClient serves) through the REST API under the site URL
    /// (<c>_api/web</c>), reading JSON without metadata. App-only sign-in gets an OAuth2 client-credentials token first.
    /// </summary>
    public class ObjectModelClient : ISharePoint
    {
        /// <summary>
        /// The locale id sent to GetAvailableWebTemplates; only templates of this locale are
        /// listed.
        /// </summary>
        private const string Lcid = "1033";
        private readonly Connection connection;
        /// <summary>
        /// Null until Token first succeeds; from then on reused for every request of this client
        /// instance.
        /// </summary>
        private string token;

        /// <summary>Connects to the site the construct describes; nothing is sent until a member is called.</summary>
        public ObjectModelClient(ServerConstruct server)
        {
            // Connection parses the site URL here, so a missing or malformed SiteURL throws at
            // construction rather than at the first call.
            connection = new Connection(server);
        }

        /// <summary>
        /// The base URL of the sign-in service that issues app-only tokens, used for every Azure environment when set.
        /// Starts as the SHAREPOINT_LOGIN_URL environment variable; when empty, the chosen environment's real host is used.
        /// </summary>
        public static string LoginUrl { get; set; } = Environment.GetEnvironmentVariable("SHAREPOINT_LOGIN_URL");

        /// <inheritdoc/>
        public void ValidateSessionAuthentication()
        {
            // $select=Title keeps the answer small; Send throws on any failure, a 401 as
            // UnauthorizedAccessException, so returning normally means the sign-in was accepted.
            Get("_api/web?$select=Title", "Reading the site");
        }

        /// <inheritdoc/>
        public List<string> GetListTitles(bool libraries)
        {
            // Takes the names from GetConstructs, so the same hidden and BaseType filtering
            // applies.
            return GetConstructs(libraries).Select(list => list.Name).ToList();
        }

        /// <inheritdoc/>
        public List<ItemConstruct> GetConstructs(bool libraries)
        {
            // BaseType "1" marks a document library: with libraries true only those stay, with
            // false every other visible list, such as one of BaseType "0".
            return Items(Get("_api/web/lists?$select=Title,Description,BaseType,Hidden", "Reading the lists"))
                .Where(list => !IsTrue(list, "Hidden") && ((string)list.Element("BaseType") == "1") == libraries)
                .Select(list => new ItemConstruct { Name = (string)list.Element("Title"), Description = (string)list.Element("Description") })
                .ToList();
        }

        /// <inheritdoc/>
        public List<ItemConstruct> GetAllItems(string library, string subfolderPath)
        {
            List<ItemConstruct> items = new List<ItemConstruct>();
            // An empty or null library name returns an empty list without sending anything.
            if (string.IsNullOrEmpty(library)) return items;

            // The root folder's server-relative URL, such as "/sites/team/Shared Documents"; it
            // anchors FolderUrl and the Forms check below.
            string root = (string)Get(ListPath(library) + "/RootFolder?$select=ServerRelativeUrl", ReadingList(library)).Element("ServerRelativeUrl");
            string folder = Connection.FolderUrl(root, subfolderPath);
            // Literal doubles quotes and percent-encodes the folder but keeps its slashes, so it
            // fits inside the OData string literal.
            string path = "_api/web/GetFolderByServerRelativeUrl('" + Literal(folder) + "')";
            // Shared by the folder and file requests, so either failure names the same folder.
            string what = "Reading folder '" + folder + "'";

            // Folders are read before files, so they come first in the result; Forms is skipped
            // only when folder equals root, so a deeper folder named Forms is still listed.
            foreach (XElement sub in Items(Get(path + "/Folders?$select=Name,ServerRelativeUrl", what)))
            {
                // A library's root holds the hidden Forms folder of its pages.
                if (folder == root && (string)sub.Element("Name") == "Forms") continue;
                items.Add(new ItemConstruct { Name = (string)sub.Element("Name"), Type = 1, Path = connection.Origin + (string)sub.Element("ServerRelativeUrl") });
            }
            // Files get Size from Length and no Type here, unlike the folders above.
            foreach (XElement file in Items(Get(path + "/Files?$select=Name,ServerRelativeUrl,Length", what)))
            {
                items.Add(new ItemConstruct
                {
                    Name = (string)file.Element("Name"),
                    Size = (long)file.Element("Length"),
                    Path = connection.Origin + (string)file.Element("ServerRelativeUrl")
                });
            }
            // Folders first, then files, each group in the server's order.
            return items;
        }

        /// <inheritdoc/>
        public List<string> GetSiteTemplates()
        {
            // Takes the names from GetSiteTemplateConstruct, so hidden templates are already
            // dropped.
            return GetSiteTemplateConstruct().Select(template => template.Name).ToList();
        }

        /// <inheritdoc/>
        public List<ItemConstruct> GetSiteTemplateConstruct()
        {
            // Templates marked IsHidden are dropped; Name (such as STS#0) becomes Name and the
            // readable Title becomes Description.
            return Items(Get("_api/web/GetAvailableWebTemplates(lcid=" + Lcid + ")?$select=Name,Title,IsHidden", "Reading the site templates"))
                .Where(template => !IsTrue(template, "IsHidden"))
                .Select(template => new ItemConstruct { Name = (string)template.Element("Name"), Description = (string)template.Element("Title") })
                .ToList();
        }

        /// <inheritdoc/>
        public List<FieldConstruct> GetListColumns(string listTitle)
        {
            // Hidden fields are dropped; SharePoint's Title becomes ColumnName, TypeAsString
            // becomes Type, and the Required boolean becomes the text "true" or "false".
            return Items(Get(ListPath(listTitle) + "/fields?$select=InternalName,Title,TypeAsString,Required,Hidden", ReadingList(listTitle)))
                .Where(field => !IsTrue(field, "Hidden"))
                .Select(field => new FieldConstruct
                {
                    InternalName = (string)field.Element("InternalName"),
                    ColumnName = (string)field.Element("Title"),
                    Type = (string)field.Element("TypeAsString"),
                    Required = IsTrue(field, "Required") ? "true" : "false"
                })
                .ToList();
        }

        /// <inheritdoc/>
        public List<WorkflowDataset> GetWorkflows(WorkflowType workflowType, string listTitle)
        {
            // Only WorkflowType.Site reads the site's associations; any other value reads those of
            // the named list.
            bool site = workflowType == WorkflowType.Site;
            // For list "Tasks" this is
            // "_api/web/lists/GetByTitle('Tasks')/WorkflowAssociations?$select=Name,Description".
            string path = (site ? "_api/web" : ListPath(listTitle)) + "/WorkflowAssociations?$select=Name,Description";
            // The error label names the list when a list was asked for.
            return Items(Get(path, site ? "Reading the site workflows" : ReadingList(listTitle)))
                .Select(workflow => new WorkflowDataset { Name = (string)workflow.Element("Name"), Description = (string)workflow.Element("Description") })
                .ToList();
        }

        /// <summary>Sends a GET under the site URL and returns the JSON answer as XML (JsonReaderWriterFactory's mapping).</summary>
        private XElement Get(string path, string what)
        {
            // SiteUrl never ends in a slash, so joining with one slash gives a well-formed URL.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, connection.SiteUrl + "/" + path);
            // Without metadata the JSON carries only plain property names, which is what Items and
            // the Element lookups expect.
            request.Headers.TryAddWithoutValidation("Accept", "application/json;odata=nometadata");
            // Token may itself POST to the login service on its first call; user sign-in relies on
            // the handler's credentials instead.
            if (connection.AppOnly) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token());
            // Send throws on a failed status, so Json only ever parses a success body.
            return Json(connection.Send(request, what, ErrorOf));
        }

        /// <summary>Gets, once per client, an app-only token from the login service of the chosen Azure environment.</summary>
        private string Token()
        {
            // Later calls return the cached token without contacting the login service.
            if (token != null) return token;

            ServerConstruct server = connection.Server;
            // The secret mode uses ClientId and a derived tenant; the other app-only modes use the
            // AAD client id and tenant id.
            bool secret = server.SPOAuthMode == SharePointOnlineAuthMode.ClientIdAndSecret;
            string clientId = secret ? server.ClientId : server.AADClientId;
            // The secret mode carries no tenant: contoso.sharepoint.com belongs to contoso.onmicrosoft.com.
            string tenant = secret ? new Uri(connection.Origin).Host.Split('.')[0] + ".onmicrosoft.com" : server.AADTenantId;
            string url = LoginBase(server.AzureEnvironment) + "/" + tenant + "/oauth2/v2.0/token";

            Dictionary<string, string> form = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", clientId },
                { "scope", connection.Origin + "/.default" }
            };
            // Only the secret mode sends the client secret.
            if (secret) form["client_secret"] = server.ClientSecret;
            if (server.SPOAuthMode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
            {
                form["client_assertion_type"] = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";
                // The token URL doubles as the assertion's audience, and the certificate file with
                // its password signs it.
                form["client_assertion"] = Assertion(url, clientId, server.AADCertificate, server.AADCertificatePassword);
            }

            // FormUrlEncodedContent encodes every form value for the POST body.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) };
            // The token is stored only after Send succeeds, so a failed request leaves the field
            // null and the next call tries again.
            token = (string)Json(connection.Send(request, "Getting a token for app '" + clientId + "' from " + url, ErrorOf)).Element("access_token");
            return token;
        }

        /// <summary>A JWT that proves the app holds the certificate's private key; the certificate itself rides along in x5c.</summary>
        private static string Assertion(string audience, string clientId, string certificateFile, string password)
        {
            // The certificate and its RSA key are disposed when the assertion is built.
            using (X509Certificate2 certificate = new X509Certificate2(certificateFile, password))
            using (RSA key = certificate.GetRSAPrivateKey())
            {
                // Unix seconds, the unit the nbf and exp claims use.
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // x5t is the base64url form of the certificate's SHA-1 hash; x5c carries the DER
                // bytes in plain Base64, not base64url.
                string header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"RS256\",\"typ\":\"JWT\",\"x5t\":\"" + Base64Url(certificate.GetCertHash())
                    + "\",\"x5c\":[\"" + Convert.ToBase64String(certificate.RawData) + "\"]}"));
                // aud is the token URL, iss and sub the client id, jti a fresh GUID; exp is 600
                // seconds later, so now 1000 gives exp 1600.
                string payload = Base64Url(Encoding.UTF8.GetBytes("{\"aud\":\"" + audience + "\",\"iss\":\"" + clientId + "\",\"sub\":\"" + clientId
                    + "\",\"jti\":\"" + Guid.NewGuid() + "\",\"nbf\":" + now + ",\"exp\":" + (now + 600) + "}"));
                // RS256 means SHA-256 with PKCS#1 v1.5 padding over the ASCII of "header.payload".
                byte[] signature = key.SignData(Encoding.ASCII.GetBytes(header + "." + payload), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The three base64url parts joined by dots form the compact JWT.
                return header + "." + payload + "." + Base64Url(signature);
            }
        }

        /// <summary>
        /// A set LoginUrl wins for every environment, its closing slash trimmed so "/tenant" joins
        /// cleanly; otherwise the environment picks the host, with the global one as default.
        /// </summary>
        private static string LoginBase(AzureEnvironment environment)
        {
            if (!string.IsNullOrEmpty(LoginUrl)) return LoginUrl.TrimEnd('/');
            switch (environment)
            {
                case AzureEnvironment.China: return "https://login.chinacloudapi.cn";
                case AzureEnvironment.USGovernment: return "https://login.microsoftonline.us";
                case AzureEnvironment.Germany: return "https://login.microsoftonline.de";
                default: return "https://login.microsoftonline.com";
            }
        }

        private static string Base64Url(byte[] bytes)
        {
            // Base64url drops padding and swaps the two URL-unsafe characters, so "ab+/cd=="
            // becomes "ab-_cd".
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string ListPath(string listTitle)
        {
            // The title goes through Literal, so a quote or space in it cannot break the path.
            return "_api/web/lists/GetByTitle('" + Literal(listTitle) + "')";
        }

        private static string ReadingList(string listTitle)
        {
            // The label Send puts in front of a failure message.
            return "Reading list '" + listTitle + "'";
        }

        /// <summary>A string for inside an OData '...' literal in a URL path; slashes stay as they are.</summary>
        private static string Literal(string text)
        {
            // Quotes are doubled first, then everything is percent-encoded, and "%2F" turned back
            // into "/"; "Shared Documents/a" becomes "Shared%20Documents/a".
            return Uri.EscapeDataString((text ?? string.Empty).Replace("'", "''")).Replace("%2F", "/");
        }

        private static XElement Json(string text)
        {
            // The mapping puts the answer under a root element, each property as a child element
            // and each array entry as an "item" element; Max quotas lift the size limits for large
            // answers.
            using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(text), XmlDictionaryReaderQuotas.Max))
            {
                return XElement.Load(reader);
            }
        }

        /// <summary>The rows of a collection answer: {"value":[...]}.</summary>
        private static IEnumerable<XElement> Items(XElement answer)
        {
            // {"value":[{"Title":"A"}]} maps to root/value/item/Title, so each item element is one
            // row.
            return answer.Elements("value").Elements("item");
        }

        private static bool IsTrue(XElement element, string name)
        {
            // JSON booleans map to the text "true" or "false"; a missing element gives null and so
            // counts as false.
            return (string)element.Element(name) == "true";
        }

        /// <summary>The message of a SharePoint error answer, or of a login-service one.</summary>
        private static string ErrorOf(string body)
        {
            // A body that is not JSON throws here, and Send catches that and falls back to the
            // HTTP status.
            XElement answer = Json(body);
            // SharePoint errors look like {"odata.error":{"message":{"value":...}}}, the login
            // service's like {"error_description":...}; null when neither is present.
            return (string)answer.Element("odata.error")?.Element("message")?.Element("value") ?? (string)answer.Element("error_description");
        }
    }
}
