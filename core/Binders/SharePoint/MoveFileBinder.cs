/*
 * Holds the MoveFile activity's settings: a file URL, a destination and a MoveOperation choice,
 * next to the members CreateSessionBinder brings.
 */
using BelveNex.Plugins.SharePoint.Actions;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the MoveFile activity.</summary>
    public class MoveFileBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
        public string Destination { get; set; }
        public MoveOperation MoveOperation { get; set; }
    }
}
