// Stand-in SharePoint site for tests and tries: the SharePoint 2007 SOAP calls the web-service client makes
// (Lists.asmx GetListCollection, GetList, GetListItems; Sites.asmx GetSiteTemplates; Workflow.asmx GetTemplatesForItem).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SharePointSite
{
    /// <summary>Answers SOAP posts under /_vti_bin; the operation is the first element of the SOAP body.</summary>
    public static class Soap
    {
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/sharepoint/soap/";
        private static readonly XNamespace WorkflowNs = "http://schemas.microsoft.com/sharepoint/soap/workflow/";
        private static readonly XNamespace Rowset = "urn:schemas-microsoft-com:rowset";
        private static readonly XNamespace Row = "#RowsetSchema";

        public static Reply Answer(SiteData site, string path, string body, string url)
        {
            XElement operation = XDocument.Parse(body).Root.Element(Envelope + "Body").Elements().First();
            string name = operation.Name.LocalName;
            string Argument(string localName) => operation.Descendants().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;

            switch (Path.GetFileName(path).ToLowerInvariant() + " " + name)
            {
                case "lists.asmx GetListCollection":
                    return Ok(Ns, name, new XElement(Ns + "Lists", site.Lists.Select(List)));

                case "lists.asmx GetList":
                {
                    ListData list = site.List(Argument("listName"));
                    if (list == null) return ListMissing(Argument("listName"));
                    XElement schema = List(list);
                    schema.Add(new XElement(Ns + "Fields", list.Fields.Select(field => new XElement(Ns + "Field",
                        new XAttribute("Name", field.Name), new XAttribute("StaticName", field.Name), new XAttribute("DisplayName", field.Title ?? field.Name),
                        new XAttribute("Type", field.Type), new XAttribute("Required", field.Required ? "TRUE" : "FALSE")))));
                    return Ok(Ns, name, schema);
                }

                case "lists.asmx GetListItems":
                {
                    ListData list = site.List(Argument("listName"));
                    if (list == null) return ListMissing(Argument("listName"));
                    // Only the Folder option is read here; the query, view fields and row limit
                    // are ignored, whereas SharePoint applies them to the items it returns.
                    string folder = Argument("Folder");
                    folder = string.IsNullOrEmpty(folder) ? list.RootFolder
                        : Uri.TryCreate(folder, UriKind.Absolute, out Uri uri) && uri.Scheme.StartsWith("http") ? Uri.UnescapeDataString(uri.AbsolutePath) : "/" + folder.Trim('/');
                    string directory = site.DirectoryOf(folder.TrimEnd('/'));
                    if (directory == null) return Fault("The folder " + folder + " does not exist.");

                    int id = 0;
                    XElement Item(string entry, bool isFolder)
                    {
                        // IDs count up from 1 in listing order, folders first, so they change as
                        // entries are added, whereas SharePoint gives each item a lasting ID.
                        id++;
                        XElement row = new XElement(Row + "row", new XAttribute("ows_ID", id),
                            new XAttribute("ows_FileLeafRef", id + ";#" + Path.GetFileName(entry)),
                            new XAttribute("ows_FileRef", id + ";#" + folder.Trim('/') + "/" + Path.GetFileName(entry)),
                            new XAttribute("ows_FSObjType", id + ";#" + (isFolder ? 1 : 0)));
                        if (!isFolder) row.Add(new XAttribute("ows_File_x0020_Size", id + ";#" + new FileInfo(entry).Length));
                        return row;
                    }
                    XElement[] rows = Directory.GetDirectories(directory).Order().Select(d => Item(d, true))
                        .Concat(Directory.GetFiles(directory).Order().Select(f => Item(f, false))).ToArray();
                    return Ok(Ns, name, new XElement("listitems", new XAttribute(XNamespace.Xmlns + "rs", Rowset), new XAttribute(XNamespace.Xmlns + "z", Row),
                        new XElement(Rowset + "data", new XAttribute("ItemCount", rows.Length), rows)));
                }

                case "sites.asmx GetSiteTemplates":
                    // Template IDs here are positions counted from 1 and IsHidden is fixed False,
                    // whereas SharePoint returns each template's own ID and flag.
                    return Ok(Ns, name, new XElement(Ns + "GetSiteTemplatesResult", 0), new XElement(Ns + "TemplateList", site.Templates.Select((template, index) =>
                        new XElement(Ns + "Template", new XAttribute("ID", index + 1), new XAttribute("Name", template.Name), new XAttribute("Title", template.Title ?? template.Name),
                            new XAttribute("Description", template.Description ?? string.Empty), new XAttribute("IsHidden", "False")))));

                case "workflow.asmx GetTemplatesForItem":
                {
                    Uri item = new Uri(Argument("item"));
                    ListData list = site.ListAt(Uri.UnescapeDataString(item.AbsolutePath));
                    if (list == null) return Fault("The item " + item + " is not in a list.");
                    // InstantiationUrl is always empty here, whereas SharePoint gives the address
                    // of the form that starts each workflow.
                    return Ok(WorkflowNs, name, new XElement("TemplateData",
                        new XElement("List", new XAttribute("Title", list.Title), new XAttribute("Url", url + list.RootFolder)),
                        new XElement("WorkflowTemplates", list.Workflows.Select(workflow => new XElement("WorkflowTemplate",
                            new XAttribute("Name", workflow.Name), new XAttribute("Description", workflow.Description ?? string.Empty), new XAttribute("InstantiationUrl", string.Empty))))));
                }
            }
            return Fault("The stand-in site does not serve " + name + " at " + path + ".");
        }

        private static XElement List(ListData list)
        {
            // Hidden is fixed False here, whereas SharePoint's list schema gives each list's own
            // value.
            return new XElement(Ns + "List", new XAttribute("Title", list.Title), new XAttribute("Description", list.Description ?? string.Empty),
                new XAttribute("BaseType", list.BaseType), new XAttribute("ServerTemplate", list.ServerTemplate), new XAttribute("Hidden", "False"),
                new XAttribute("RootFolder", list.RootFolder));
        }

        /// <summary>{Operation}Response holding {Operation}Result with the content, or (for out parameters) the content itself.</summary>
        private static Reply Ok(XNamespace ns, string operation, params object[] content)
        {
            object result = content.Length == 1 ? new XElement(ns + (operation + "Result"), content) : content;
            return Envelop(200, new XElement(ns + (operation + "Response"), result));
        }

        private static Reply ListMissing(string title)
        {
            return Fault("List '" + title + "' does not exist. The page you selected contains a list that does not exist.");
        }

        private static Reply Fault(string message)
        {
            return Envelop(500, new XElement(Envelope + "Fault",
                new XElement("faultcode", "soap:Server"),
                new XElement("faultstring", "Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown."),
                new XElement("detail", new XElement(Ns + "errorstring", message))));
        }

        private static Reply Envelop(int status, XElement content)
        {
            XElement envelope = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope), new XElement(Envelope + "Body", content));
            return new Reply(status, "text/xml; charset=utf-8", envelope.ToString(SaveOptions.DisableFormatting));
        }
    }
}
