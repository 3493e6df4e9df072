// Stand-in for the host automation product's SDK (WPF-free part), which can't be had here.
// An activity's settings travel as one line of markup: an element whose attributes are the
// settings and whose child elements hold lists of rows, e.g.
//   <CreateFolder SiteUrl="http://..." Folder="Reports"><Rows><Item Name="a" Value="1" /></Rows></CreateFolder>
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BelveNex.Plugins
{
    /// <summary>An activity's parameter: named values and named lists of rows, read from and written back to markup.</summary>
    public class AmlParam
    {
        private readonly XElement element;

        public AmlParam(string markup)
        {
            element = string.IsNullOrWhiteSpace(markup) ? new XElement("Activity") : XElement.Parse(markup);
        }

        /// <summary>The parameter written back as one line of markup.</summary>
        public string Markup => element.ToString(SaveOptions.DisableFormatting);

        /// <summary>A value, or null where the parameter has none.</summary>
        public string GetValue(string name) => element.Attribute(name)?.Value;

        /// <summary>Sets a value; null removes it.</summary>
        public void SetValue(string name, string value) => element.SetAttributeValue(name, value);

        /// <summary>The rows of a list, each row its named values; null where the parameter has no such list.</summary>
        public IList<IDictionary<string, string>> GetItems(string name)
        {
            XElement list = element.Element(name);
            return list?.Elements().Select(row => (IDictionary<string, string>)row.Attributes()
                .ToDictionary(a => a.Name.LocalName, a => a.Value)).ToList();
        }

        /// <summary>Replaces a list with the given rows; a null value is left out of its row.</summary>
        public void SetItems(string name, IEnumerable<IDictionary<string, string>> rows)
        {
            element.Element(name)?.Remove();
            element.Add(new XElement(name, rows.Select(row => new XElement("Item",
                row.Where(p => p.Value != null).Select(p => new XAttribute(p.Key, p.Value))))));
        }
    }

    /// <summary>The host's factory for plug-in components.</summary>
    public static class AmPluginComponent
    {
        /// <summary>Reads a parameter from its markup.</summary>
        public static AmlParam CreateParam(string markup) => new AmlParam(markup);
    }
}
