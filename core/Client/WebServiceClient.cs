/*
 * Each public member builds one SOAP operation element, and Call wraps it in an envelope, posts it
 * to the named .asmx service with a SOAPAction header and returns the first element in the
 * answer's Body. Results are then found by local name anywhere below that element, so namespaces
 * of the returned rows never matter, and their values are read from attributes. GetAllItems and
 * GetWorkflows first fetch the list's schema through RootFolder, so each makes two requests.
 * Failures throw from Connection.Send, with ErrorOf pulling the message out of a SOAP fault.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Datasets;

namespace BelveNex.Plugins.SharePoint.Client
{
    /// <summary>
    /// Reaches SharePoint 2007 through its SOAP web services under the site URL: <c>_vti_bin/Lists.asmx</c>,
    /// <c>Sites.asmx</c> and <c>Workflow.asmx</c>. SharePoint 2007 has no site workflows, so asking for them gives an empty list.
    /// </summary>
    public class WebServiceClient : ISharePoint
    {
        /// <summary>
        /// The locale sent to GetSiteTemplates; only templates of this locale are returned.
        /// </summary>
        private const string Lcid = "1033";
        /// <summary>
        /// The SOAP 1.1 envelope namespace; Lists and Sites operations use Soap, the Workflow
        /// service uses WorkflowSoap.
        /// </summary>
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap = "http://schemas.microsoft.com/sharepoint/soap/";
        private static readonly XNamespace WorkflowSoap = "http://schemas.microsoft.com/sharepoint/soap/workflow/";
        private readonly Connection connection;

        /// <summary>Connects to the site the construct describes; nothing is sent until a member is called.</summary>
        public WebServiceClient(ServerConstruct server)
        {
            // Connection parses the site URL here, so a malformed SiteURL throws at construction.
            connection = new Connection(server);
        }

        /// <inheritdoc/>
        public void ValidateSessionAuthentication()
        {
            // GetListCollection is a read any signed-in user can make; Send throws on a refused
            // sign-in, so returning means it was accepted.
            Call("Lists", new XElement(Soap + "GetListCollection"), "Reading the lists");
        }

        /// <inheritdoc/>
        public List<string> GetListTitles(bool libraries)
        {
            // Takes the names from GetConstructs, so hidden lists are already dropped.
            return GetConstructs(libraries).Select(list => list.Name).ToList();
        }

        /// <inheritdoc/>
        public List<ItemConstruct> GetConstructs(bool libraries)
        {
            // Every List element below the response counts; BaseType "1" marks a document library,
            // and Hidden is compared case-insensitively.
            return Named(Call("Lists", new XElement(Soap + "GetListCollection"), "Reading the lists"), "List")
                .Where(list => !IsTrue(list, "Hidden") && ((string)list.Attribute("BaseType") == "1") == libraries)
                .Select(list => new ItemConstruct { Name = (string)list.Attribute("Title"), Description = (string)list.Attribute("Description") })
                .ToList();
        }

        /// <inheritdoc/>
        public List<ItemConstruct> GetAllItems(string library, string subfolderPath)
        {
            // An empty or null library name returns an empty list without any request.
            if (string.IsNullOrEmpty(library)) return new List<ItemConstruct>();

            // RootFolder costs one GetList request before the item query; FolderUrl then maps an
            // empty, absolute or relative subfolderPath onto it.
            string folder = Connection.FolderUrl(RootFolder(library), subfolderPath);
            // Asks for four fields per row: leaf name, server-relative URL, object type and size;
            // rowLimit caps the rows at 100000, and the Folder option names the folder as an
            // absolute URL.
            XElement operation = new XElement(Soap + "GetListItems",
                new XElement(Soap + "listName", library),
                new XElement(Soap + "viewFields", new XElement(Soap + "ViewFields",
                    new[] { "FileLeafRef", "FileRef", "FSObjType", "File_x0020_Size" }.Select(name => new XElement(Soap + "FieldRef", new XAttribute("Name", name))))),
                new XElement(Soap + "rowLimit", "100000"),
                new XElement(Soap + "queryOptions", new XElement(Soap + "QueryOptions", new XElement(Soap + "Folder", connection.Origin + folder))));

            // Rows hold "id;#value" attributes that Value strips: ows_FileRef
            // "12;#sites/team/Docs/a.txt" gives Path Origin + "/sites/team/Docs/a.txt", FSObjType
            // "1" marks a folder, and a missing or unparsable size becomes 0.
            return Named(Call("Lists", operation, "Reading folder '" + folder + "'"), "row")
                .Select(row => new ItemConstruct
                {
                    Name = Value(row, "ows_FileLeafRef"),
                    Type = Value(row, "ows_FSObjType") == "1" ? 1 : 0,
                    Size = long.TryParse(Value(row, "ows_File_x0020_Size"), out long size) ? size : 0,
                    Path = connection.Origin + "/" + Value(row, "ows_FileRef").TrimStart('/')
                })
                .ToList();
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
            // The Sites service's GetSiteTemplates, asked for templates of Lcid.
            XElement operation = new XElement(Soap + "GetSiteTemplates", new XElement(Soap + "LCID", Lcid));
            // Template elements marked IsHidden are dropped; Name becomes Name and Title becomes
            // Description.
            return Named(Call("Sites", operation, "Reading the site templates"), "Template")
                .Where(template => !IsTrue(template, "IsHidden"))
                .Select(template => new ItemConstruct { Name = (string)template.Attribute("Name"), Description = (string)template.Attribute("Title") })
                .ToList();
        }

        /// <inheritdoc/>
        public List<FieldConstruct> GetListColumns(string listTitle)
        {
            // The fields come from the GetList schema; Name becomes InternalName and DisplayName
            // becomes ColumnName, and Required becomes the text "true" or "false".
            return Named(List(listTitle), "Field")
                .Where(field => !IsTrue(field, "Hidden"))
                .Select(field => new FieldConstruct
                {
                    InternalName = (string)field.Attribute("Name"),
                    ColumnName = (string)field.Attribute("DisplayName"),
                    Type = (string)field.Attribute("Type"),
                    Required = IsTrue(field, "Required") ? "true" : "false"
                })
                .ToList();
        }

        /// <inheritdoc/>
        public List<WorkflowDataset> GetWorkflows(WorkflowType workflowType, string listTitle)
        {
            // Site workflows are answered with an empty list and no request.
            if (workflowType == WorkflowType.Site) return new List<WorkflowDataset>();

            // Given the URL of a list rather than of an item, the service answers with the list's own workflow associations.
            XElement operation = new XElement(WorkflowSoap + "GetTemplatesForItem", new XElement(WorkflowSoap + "item", connection.Origin + RootFolder(listTitle) + "/"));
            return Named(Call("Workflow", operation, "Reading the workflows of list '" + listTitle + "'"), "WorkflowTemplate")
                .Select(workflow => new WorkflowDataset { Name = (string)workflow.Attribute("Name"), Description = (string)workflow.Attribute("Description") })
                .ToList();
        }

        /// <summary>Lists.GetList: the list's schema with its fields.</summary>
        private XElement List(string listTitle)
        {
            // The error label names the list, so a wrong title shows up in the message.
            return Call("Lists", new XElement(Soap + "GetList", new XElement(Soap + "listName", listTitle)), "Reading list '" + listTitle + "'");
        }

        /// <summary>The server-relative URL of a list's root folder.</summary>
        private string RootFolder(string listTitle)
        {
            // RootFolder is server-relative, such as "/sites/team/Lists/Tasks"; an answer without
            // any List element makes First throw.
            return (string)Named(List(listTitle), "List").First().Attribute("RootFolder");
        }

        /// <summary>Posts one operation to a service and returns the response element inside the SOAP body.</summary>
        private XElement Call(string service, XElement operation, string what)
        {
            // The operation becomes the only child of Body, which Call reads back by position
            // below.
            XElement envelope = new XElement(Envelope + "Envelope", new XElement(Envelope + "Body", operation));
            // SiteUrl has no closing slash, so this gives e.g. ".../_vti_bin/Lists.asmx".
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, connection.SiteUrl + "/_vti_bin/" + service + ".asmx")
            {
                Content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml")
            };
            request.Headers.Add("SOAPAction", "\"" + operation.Name.NamespaceName + operation.Name.LocalName + "\"");
            // Send throws on a failed status, so only a success answer is parsed below.
            string answer = connection.Send(request, what, ErrorOf);
            // The first element in Body is the operation's response element, such as
            // GetListCollectionResponse; the callers search below it.
            return XElement.Parse(answer).Element(Envelope + "Body").Elements().First();
        }

        /// <summary>A SOAP fault's SharePoint error string, or its fault string.</summary>
        private static string ErrorOf(string body)
        {
            // A body that is not XML throws here, and Send catches that and falls back to the HTTP
            // status.
            XElement fault = XElement.Parse(body);
            // SharePoint's own errorstring is preferred over the generic faultstring; null when
            // neither exists.
            return (Named(fault, "errorstring").FirstOrDefault() ?? Named(fault, "faultstring").FirstOrDefault())?.Value;
        }

        private static IEnumerable<XElement> Named(XElement element, string localName)
        {
            // Matches on local name at any depth, ignoring namespaces, so rows in any namespace
            // are found.
            return element.Descendants().Where(descendant => descendant.Name.LocalName == localName);
        }

        private static bool IsTrue(XElement element, string attribute)
        {
            // Case-insensitive, so "TRUE" and "True" count; a missing attribute counts as false.
            return string.Equals((string)element.Attribute(attribute), "true", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A row attribute without its "id;#" lookup prefix.</summary>
        private static string Value(XElement row, string attribute)
        {
            // A missing attribute yields an empty string, never null, so callers can trim or parse
            // it.
            string value = (string)row.Attribute(attribute) ?? string.Empty;
            int mark = value.IndexOf(";#");
            // "12;#Docs/a.txt" gives "Docs/a.txt"; a value without ";#" is returned as it is.
            return mark < 0 ? value : value.Substring(mark + 2);
        }
    }
}
