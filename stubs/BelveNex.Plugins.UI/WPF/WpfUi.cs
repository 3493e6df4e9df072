// Stand-in for the host automation product's SDK, which can't be had here.
namespace BelveNex.Plugins.UI.WPF
{
    /// <summary>Names WPF as the kind of user interface a plug-in's presentation uses.</summary>
    public class WpfUi
    {
    }
}
