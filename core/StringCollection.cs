using System.Collections.ObjectModel;

namespace BelveNex.Plugins.SharePoint
{
    /// <summary>A list of strings a view watches, e.g. the column names offered in a grid cell.</summary>
    public class StringCollection : ObservableCollection<string> { }
}
