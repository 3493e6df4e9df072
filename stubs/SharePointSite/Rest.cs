// Stand-in SharePoint site for tests and tries: the REST calls the object-model client makes, answered in JSON without metadata.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SharePointSite
{
    /// <summary>Answers GET requests under /_api/web. Query options such as $select are ignored.</summary>
    public static class Rest
    {
        public static Reply Answer(SiteData site, string path, string url)
        {
            Match match;
            // Language is fixed at 1033 here, whereas SharePoint reports the site's own language.
            if (Is(path, "/_api/web")) return Reply.Json(200, new { site.Title, Url = url, Language = 1033 });
            if (Is(path, "/_api/web/lists")) return Values(site.Lists.Select(List));
            if (Is(path, "/_api/web/WorkflowAssociations")) return Values(site.Workflows.Select(Workflow));
            // The lcid is not used and IsHidden is fixed false here, whereas SharePoint filters
            // templates by that locale and reports each template's own flag.
            if (Matches(path, @"^/_api/web/GetAvailableWebTemplates\(lcid=\d+\)$", out match))
                return Values(site.Templates.Select(template => new { template.Name, template.Title, template.Description, IsHidden = false }));

            if (Matches(path, @"^/_api/web/lists/GetByTitle\('(.*)'\)(?:/(\w+))?$", out match))
            {
                string title = match.Groups[1].Value.Replace("''", "'");
                ListData list = site.List(title);
                if (list == null) return Reply.Error(404, "List '" + title + "' does not exist at site with URL '" + url + "'.");
                switch (match.Groups[2].Value.ToLowerInvariant())
                {
                    case "": return Reply.Json(200, List(list));
                    // Hidden is always false in this stub, whereas SharePoint returns each field's
                    // own flag.
                    case "fields": return Values(list.Fields.Select(field => new { InternalName = field.Name, field.Title, TypeAsString = field.Type, field.Required, Hidden = false }));
                    case "rootfolder": return Reply.Json(200, new { Name = list.RootFolder.Split('/').Last(), ServerRelativeUrl = list.RootFolder });
                    case "workflowassociations": return Values(list.Workflows.Select(Workflow));
                }
            }

            if (Matches(path, @"^/_api/web/GetFolderByServerRelativeUrl\('(.*)'\)/(Folders|Files)$", out match))
            {
                string folder = match.Groups[1].Value.Replace("''", "'").TrimEnd('/');
                string directory = site.DirectoryOf(folder);
                if (directory == null) return Reply.Error(404, "File Not Found: " + folder);
                if (match.Groups[2].Value.Equals("Folders", StringComparison.OrdinalIgnoreCase))
                    return Values(Directory.GetDirectories(directory).Order().Select(d => new { Name = Path.GetFileName(d), ServerRelativeUrl = folder + "/" + Path.GetFileName(d) }));
                // Edm.Int64 values travel as strings in SharePoint's JSON.
                return Values(Directory.GetFiles(directory).Order().Select(f => new { Name = Path.GetFileName(f), ServerRelativeUrl = folder + "/" + Path.GetFileName(f), Length = new FileInfo(f).Length.ToString() }));
            }

            return Reply.Error(404, "The stand-in site does not serve " + path);
        }

        private static object List(ListData list)
        {
            return new { list.Title, Description = list.Description ?? string.Empty, list.BaseType, BaseTemplate = list.ServerTemplate, Hidden = false };
        }

        private static object Workflow(Named workflow)
        {
            // Enabled is fixed true here, whereas SharePoint reports whether each association is
            // enabled.
            return new { workflow.Name, Description = workflow.Description ?? string.Empty, Enabled = true };
        }

        private static Reply Values<T>(System.Collections.Generic.IEnumerable<T> values)
        {
            return Reply.Json(200, new { value = values.ToList() });
        }

        private static bool Is(string path, string expected)
        {
            return path.TrimEnd('/').Equals(expected, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Matches(string path, string pattern, out Match match)
        {
            match = Regex.Match(path, pattern, RegexOptions.IgnoreCase);
            return match.Success;
        }
    }
}
