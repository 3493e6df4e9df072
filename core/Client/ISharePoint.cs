using System.Collections.Generic;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Datasets;

namespace BelveNex.Plugins.SharePoint.Client
{
    /// <summary>What the browser windows ask of a SharePoint site. Every member throws with a readable message on failure.</summary>
    public interface ISharePoint
    {
        /// <summary>Signs in and reads the site once; throws when the sign-in is refused.</summary>
        void ValidateSessionAuthentication();

        /// <summary>The titles of the document libraries (<c>true</c>) or of the other lists (<c>false</c>).</summary>
        List<string> GetListTitles(bool libraries);

        /// <summary>The document libraries (<c>true</c>) or the other lists (<c>false</c>), with their descriptions.</summary>
        List<ItemConstruct> GetConstructs(bool libraries);

        /// <summary>
        /// The folders (Type 1) and files (Type 0, with Size) in a library's folder. <paramref name="subfolderPath"/> is empty for the
        /// library's root, or the Path of a folder item, or a path relative to the library's root. Paths are absolute URLs.
        /// </summary>
        List<ItemConstruct> GetAllItems(string library, string subfolderPath);

        /// <summary>The names of the site templates (such as STS#0).</summary>
        List<string> GetSiteTemplates();

        /// <summary>The site templates: Name is the template name, Description its title.</summary>
        List<ItemConstruct> GetSiteTemplateConstruct();

        /// <summary>The visible columns of a list or library.</summary>
        List<FieldConstruct> GetListColumns(string listTitle);

        /// <summary>The workflows associated with the site, or with the named list.</summary>
        List<WorkflowDataset> GetWorkflows(WorkflowType workflowType, string listTitle);
    }
}
