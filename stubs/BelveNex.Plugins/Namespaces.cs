// Stand-in for the host automation product's SDK, which can't be had here. The plug-in imports
// these host namespaces but uses nothing from them; each holds one empty marker so the imports resolve.
namespace BelveNex.Plugins.Collections { /// <summary>Marks the host namespace.</summary>
    public static class NamespaceMarker { } }
namespace BelveNex.Utilities.v11 { /// <summary>Marks the host namespace.</summary>
    public static class NamespaceMarker { } }
namespace BelveNex.Utilities.UI.Export { /// <summary>Marks the host namespace.</summary>
    public static class NamespaceMarker { } }
namespace BelveNex.Utilities.UI.WPF.Extensions { /// <summary>Marks the host namespace.</summary>
    public static class NamespaceMarker { } }
