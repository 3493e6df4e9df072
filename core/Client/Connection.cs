using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.Client
{
    /// <summary>The HTTP side both clients share: credentials, proxy, timeout, certificate check, client certificate and error messages.</summary>
    internal sealed class Connection
    {
        internal Connection(ServerConstruct server)
        {
            Server = server;
            SiteUrl = (server.SiteURL ?? string.Empty).Trim().TrimEnd('/');
            Origin = new Uri(SiteUrl).GetLeftPart(UriPartial.Authority);

            HttpClientHandler handler = new HttpClientHandler();
            // App-only sign-in sends a bearer token instead; a user name means user credentials; none means the current user.
            if (!AppOnly && !string.IsNullOrEmpty(server.Username))
            {
                // Answers a Windows challenge, or a Basic one as DOMAIN\user.
                handler.Credentials = new NetworkCredential(server.Username, server.Password, server.DomainName ?? string.Empty);
                handler.PreAuthenticate = true;
            }
            else if (!AppOnly) handler.UseDefaultCredentials = true;

            // Default and Browser use the system proxy, which is the handler's own default.
            ProxyConstruct proxy = server.Proxy;
            if (proxy != null && proxy.Type == ProxyType.Custom)
            {
                WebProxy webProxy = new WebProxy(proxy.Server, proxy.Port);
                if (!string.IsNullOrEmpty(proxy.Username)) webProxy.Credentials = new NetworkCredential(proxy.Username, proxy.Password);
                handler.Proxy = webProxy;
                handler.UseProxy = true;
            }

            if (server.IgnoreServerCertificate) handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true;
            // The client certificate file, presented when the site asks for one.
            if (!string.IsNullOrEmpty(server.Certificate))
            {
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler.ClientCertificates.Add(new X509Certificate2(server.Certificate));
            }

            Http = new HttpClient(handler);
            if (server.Timeout > 0) Http.Timeout = TimeSpan.FromSeconds(server.Timeout);
        }

        internal ServerConstruct Server { get; }

        /// <summary>The site URL without a closing slash.</summary>
        internal string SiteUrl { get; }

        /// <summary>Scheme, host and port of the site: server-relative URLs are appended to it.</summary>
        internal string Origin { get; }

        internal HttpClient Http { get; }

        /// <summary>Whether the site is SharePoint Online signed in as an app (a token from the login service).</summary>
        internal bool AppOnly => Server.Version == ServerType.SharePointOnline && Server.SPOAuthMode != SharePointOnlineAuthMode.UserCredentials;

        /// <summary>
        /// Sends a request and returns the answer's text. A 401 becomes a refused sign-in; any other failure names
        /// <paramref name="what"/> and the server's message, which <paramref name="errorOf"/> reads from the answer.
        /// </summary>
        internal string Send(HttpRequestMessage request, string what, Func<string, string> errorOf)
        {
            using (request)
            using (HttpResponseMessage response = Http.SendAsync(request).GetAwaiter().GetResult())
            {
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode) return body;

                string detail = null;
                try
                {
                    detail = errorOf(body);
                }
                catch (Exception)
                {
                    // Not the expected error format: the status says what there is to say.
                }
                if (string.IsNullOrEmpty(detail)) detail = (int)response.StatusCode + " " + response.ReasonPhrase;

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException("Sign-in to " + SiteUrl + " was refused: " + detail);
                throw new InvalidOperationException(what + " at " + SiteUrl + " failed: " + detail);
            }
        }

        /// <summary>
        /// The server-relative URL of a library folder: the library's root for an empty path, else the path as an absolute URL,
        /// a server-relative URL, or a path under the root.
        /// </summary>
        internal static string FolderUrl(string root, string subfolderPath)
        {
            string path = (subfolderPath ?? string.Empty).Trim();
            if (path.Length == 0) return root;
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && uri.Scheme.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                path = Uri.UnescapeDataString(uri.AbsolutePath);
            return path.StartsWith("/") ? path.TrimEnd('/') : root + "/" + path.Trim('/');
        }
    }
}
