// Stand-in SharePoint site for tests and tries: what the site holds, read afresh from its folder for every request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SharePointSite
{
    /// <summary>
    /// The site: every sub-folder of the folder is a document library with its files and folders; site.json at its root
    /// (JSON, comments allowed, names in any case) holds the title, the accounts, the apps, the other lists with their
    /// fields and workflows, the site templates and the site workflows. sample/site.json shows every entry.
    /// </summary>
    public class SiteData
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        public string Title { get; set; } = "Stand-in site";

        /// <summary>Lets requests without credentials in (for current-user sign-in, which cannot be checked here).</summary>
        public bool Anonymous { get; set; }

        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<App> Apps { get; set; } = new List<App>();

        /// <summary>The lists; an entry titled like a sub-folder describes that library instead.</summary>
        public List<ListData> Lists { get; set; } = new List<ListData>();

        public List<Named> Templates { get; set; } = new List<Named>();

        /// <summary>The site workflows.</summary>
        public List<Named> Workflows { get; set; } = new List<Named>();

        [JsonIgnore]
        public string Folder { get; private set; }

        public static SiteData Load(string folder)
        {
            string file = Path.Combine(folder, "site.json");
            SiteData site = File.Exists(file) ? JsonSerializer.Deserialize<SiteData>(File.ReadAllText(file), Options) : new SiteData();
            site.Folder = folder;
            foreach (ListData list in site.Lists)
            {
                list.Fields ??= new List<FieldData>();
            }
            foreach (string directory in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(directory);
                ListData library = site.List(name);
                if (library == null) site.Lists.Add(library = new ListData { Title = name });
                library.Folder = name;
                if (library.Fields == null || library.Fields.Count == 0)
                {
                    library.Fields = new List<FieldData>
                    {
                        new FieldData { Name = "FileLeafRef", Title = "Name", Type = "File", Required = true },
                        new FieldData { Name = "Title", Title = "Title", Type = "Text" }
                    };
                }
            }
            return site;
        }

        public ListData List(string title)
        {
            return Lists.Find(list => string.Equals(list.Title, title, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The list whose root folder holds the server-relative URL, or null.</summary>
        public ListData ListAt(string serverRelativeUrl)
        {
            string url = serverRelativeUrl.TrimEnd('/');
            return Lists.Find(list => url.Equals(list.RootFolder, StringComparison.OrdinalIgnoreCase) || url.StartsWith(list.RootFolder + "/", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The directory behind a library folder's server-relative URL, or null when there is none.</summary>
        public string DirectoryOf(string serverRelativeUrl)
        {
            string[] parts = serverRelativeUrl.Trim('/').Split('/');
            ListData library = Lists.Find(list => list.Folder != null && list.Folder.Equals(parts[0], StringComparison.OrdinalIgnoreCase));
            if (library == null) return null;
            string directory = Path.Combine(new[] { Folder, library.Folder }.Concat(parts.Skip(1)).ToArray());
            return Directory.Exists(directory) ? directory : null;
        }
    }

    public class ListData
    {
        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>The list template number; 100 (custom list) or 101 (document library) when not given.</summary>
        public int? Template { get; set; }

        public List<FieldData> Fields { get; set; }
        public List<Named> Workflows { get; set; } = new List<Named>();

        /// <summary>The sub-folder of a document library; null for other lists.</summary>
        [JsonIgnore]
        public string Folder { get; set; }

        [JsonIgnore]
        public int BaseType => Folder != null ? 1 : 0;

        [JsonIgnore]
        public int ServerTemplate => Template ?? (Folder != null ? 101 : 100);

        [JsonIgnore]
        public string RootFolder => Folder != null ? "/" + Folder : "/Lists/" + Title;
    }

    public class FieldData
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Type { get; set; } = "Text";
        public bool Required { get; set; }
    }

    /// <summary>A user account: Basic sign-in as DOMAIN\user when it has a domain, else as user.</summary>
    public class Account
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
    }

    /// <summary>An app that may get app-only tokens: with a secret, a certificate thumbprint, or (neither) its id alone.</summary>
    public class App
    {
        public string ClientId { get; set; }
        public string Secret { get; set; }
        public string Thumbprint { get; set; }

        /// <summary>When given, the tenant the token must be asked for.</summary>
        public string Tenant { get; set; }
    }

    /// <summary>A site template (name such as STS#0, title) or a workflow (name).</summary>
    public class Named
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
