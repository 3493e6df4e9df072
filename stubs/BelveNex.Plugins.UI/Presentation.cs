// Stand-in for the host automation product's SDK, which can't be had here.
using System.Collections.Generic;
using System.Drawing;

namespace BelveNex.Plugins.UI
{
    /// <summary>A plug-in's presentation: the host creates it to show the plug-in.</summary>
    public abstract class AmPresentation
    {
    }

    /// <summary>How an action shows in the host: its icons, and the host's services for it.</summary>
    public abstract class ActionPresentation
    {
        public abstract Icon ActionIcon16 { get; }
        public abstract Icon ActionIcon32 { get; }
        public abstract Icon ActionIcon48 { get; }
        public abstract Icon ActionIcon64 { get; }
        public abstract Icon ActionIconCombo { get; }

        /// <summary>A vector drawing of the action; empty when there is none.</summary>
        public abstract string VectorDrawingBrush { get; }

        /// <summary>The host's services for the action; set by the host.</summary>
        public HostCallback Callback { get; set; }
    }

    /// <summary>The action whose activity a pane edits, as the host hands it to the pane.</summary>
    public class HostAction
    {
        public ActionPresentation Presentation { get; set; }
    }

    /// <summary>The host's services to an action: here, its store of named credentials.</summary>
    public class HostCallback
    {
        /// <summary>Each credential's secret under its name; filled by the host.</summary>
        public IDictionary<string, string> Credentials { get; } = new Dictionary<string, string>();

        /// <summary>The secret of the named credential.</summary>
        /// <exception cref="KeyNotFoundException">The host has no credential of that name.</exception>
        public string GetCredentialSecret(string name)
        {
            if (Credentials.TryGetValue(name, out string secret)) return secret;
            throw new KeyNotFoundException("There is no credential named \"" + name + "\".");
        }
    }

    /// <summary>Cuts one size out of an icon.</summary>
    public static class IconHelper
    {
        public static Icon GetSize16(Icon icon) => new Icon(icon, 16, 16);
        public static Icon GetSize32(Icon icon) => new Icon(icon, 32, 32);
        public static Icon GetSize48(Icon icon) => new Icon(icon, 48, 48);
        public static Icon GetSize64(Icon icon) => new Icon(icon, 64, 64);
    }
}
