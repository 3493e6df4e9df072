/*
 * Holds the file, source, comment and kind of check-in, along with the connection details.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CheckIn activity.</summary>
    public class CheckInBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
        public string Source { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Saved by enum name and read back case-insensitively; a name that isn't in the enum makes
        /// Load throw.
        /// </summary>
        public CheckinType CheckinType { get; set; }
    }
}
