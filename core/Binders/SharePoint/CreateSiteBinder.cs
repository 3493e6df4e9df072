/*
 * Holds a new site's title, description, template, URL, language, permission choice and result
 * dataset, along with the connection details.
 */
namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CreateSite activity.</summary>
    public class CreateSiteBinder : CreateSessionBinder
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string TemplateType { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Kept as text, so Load and Save do no numeric or culture conversion on it.
        /// </summary>
        public string Language { get; set; }
        public bool SitePermissions { get; set; }
        public string ResultDataset { get; set; }
    }
}
