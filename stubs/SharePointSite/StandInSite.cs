// Stand-in SharePoint site for tests and tries: listens on 127.0.0.1, checks sign-in, issues app-only tokens and hands
// requests to the REST and SOAP parts.
using System;
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SharePointSite
{
    /// <summary>An answer: status, content type and text.</summary>
    public record Reply(int Status, string ContentType, string Body)
    {
        public static Reply Json(int status, object value)
        {
            return new Reply(status, "application/json;odata=nometadata;charset=utf-8", JsonSerializer.Serialize(value));
        }

        /// <summary>A SharePoint REST error.</summary>
        public static Reply Error(int status, string message)
        {
            return Json(status, new Dictionary<string, object> { ["odata.error"] = new { code = "-1, Microsoft.SharePoint.SPException", message = new { lang = "en-US", value = message } } });
        }
    }

    /// <summary>
    /// The stand-in site serving a folder at http://127.0.0.1:port (a free port when 0). The site is the root of that URL,
    /// and the same URL is the login service: POST /{tenant}/oauth2/v2.0/token. Dispose stops it.
    /// </summary>
    public sealed class StandInSite : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> tokens = new ConcurrentDictionary<string, string>();

        public StandInSite(string folder, int port = 0)
        {
            Folder = Path.GetFullPath(folder);
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string Folder { get; }

        /// <summary>The site URL, without a closing slash; also the login URL for app-only tokens.</summary>
        public string Url { get; }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.RawUrl.Split('?')[0]);
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Reply reply;
            try
            {
                SiteData site = SiteData.Load(Folder);
                if (request.HttpMethod == "POST" && path.EndsWith("/oauth2/v2.0/token", StringComparison.OrdinalIgnoreCase)) reply = Token(site, path, body);
                else if (!SignedIn(site, request.Headers["Authorization"])) reply = Reply.Error(401, "Access denied: the credentials were not accepted.");
                else if (path.StartsWith("/_api/", StringComparison.OrdinalIgnoreCase)) reply = Rest.Answer(site, path, Url);
                else if (path.StartsWith("/_vti_bin/", StringComparison.OrdinalIgnoreCase)) reply = Soap.Answer(site, path, body, Url);
                else reply = new Reply(404, "text/plain", "Not served by the stand-in site: " + path);
            }
            catch (Exception error)
            {
                reply = new Reply(500, "text/plain", error.Message);
            }

            HttpListenerResponse response = context.Response;
            response.StatusCode = reply.Status;
            response.ContentType = reply.ContentType;
            if (reply.Status == 401 && !path.Contains("/oauth2/")) response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
            byte[] bytes = Encoding.UTF8.GetBytes(reply.Body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes);
            response.Close();
        }

        /// <summary>A known bearer token, an account's Basic credentials, or no credentials on an anonymous site.</summary>
        private bool SignedIn(SiteData site, string authorization)
        {
            if (string.IsNullOrEmpty(authorization)) return site.Anonymous;
            if (authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return tokens.ContainsKey(authorization.Substring(7).Trim());
            if (!authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;

            string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(':', 2);
            return pair.Length == 2 && site.Accounts.Any(account => account.Password == pair[1]
                && pair[0].Equals(string.IsNullOrEmpty(account.Domain) ? account.User : account.Domain + "\\" + account.User, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The login service's client-credentials grant: a client secret, a certificate-signed assertion, or the client id alone.</summary>
        private Reply Token(SiteData site, string path, string body)
        {
            Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : string.Empty);
            string clientId = form.GetValueOrDefault("client_id");
            string tenant = path.Trim('/').Split('/')[0];
            App app = site.Apps.Find(a => a.ClientId == clientId);

            // An app with neither a secret nor a thumbprint gets a token on its client id and
            // tenant alone, unlike the Microsoft identity platform, whose client-credentials grant
            // needs a client secret or a client assertion.
            string refusal = app == null ? "The app '" + clientId + "' is not known."
                : app.Tenant != null && !app.Tenant.Equals(tenant, StringComparison.OrdinalIgnoreCase) ? "The app '" + clientId + "' does not belong to tenant '" + tenant + "'."
                : app.Secret != null && app.Secret != form.GetValueOrDefault("client_secret") ? "The client secret of app '" + clientId + "' is wrong."
                : app.Thumbprint != null && !Signed(form.GetValueOrDefault("client_assertion"), clientId, app.Thumbprint) ? "The client assertion of app '" + clientId + "' is not signed with its certificate."
                : null;
            if (refusal != null) return Reply.Json(401, new { error = "invalid_client", error_description = refusal });

            string token = Guid.NewGuid().ToString("N");
            // Tokens stay valid until the site is disposed, although the reply says 3599 seconds;
            // Entra ID access tokens stop working once their lifetime ends.
            tokens[token] = clientId;
            return Reply.Json(200, new { token_type = "Bearer", expires_in = 3599, access_token = token });
        }

        /// <summary>Whether a JWT names the client and is signed by the certificate in its x5c header, which has the thumbprint.</summary>
        private static bool Signed(string assertion, string clientId, string thumbprint)
        {
            try
            {
                string[] parts = assertion.Split('.');
                using JsonDocument header = JsonDocument.Parse(Base64Url.DecodeFromChars(parts[0]));
                using JsonDocument payload = JsonDocument.Parse(Base64Url.DecodeFromChars(parts[1]));
                using X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(header.RootElement.GetProperty("x5c")[0].GetString()));
                using RSA key = certificate.GetRSAPublicKey();
                // Only the certificate thumbprint, the iss claim and the RS256 signature are
                // checked here; Microsoft Entra ID also rejects client assertions whose aud, exp
                // or sub claims are wrong, and this stub reads none of them.
                return certificate.Thumbprint.Equals(thumbprint, StringComparison.OrdinalIgnoreCase)
                    && payload.RootElement.GetProperty("iss").GetString() == clientId
                    && key.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Base64Url.DecodeFromChars(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
