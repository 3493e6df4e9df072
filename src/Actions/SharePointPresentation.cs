using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.UI;
using BelveNex.Resources.Plugins.SharePoint;
using System;
using System.Drawing;

namespace BelveNex.Plugins.SharePoint.UI.Actions
{
    /// <summary>
    /// Class used for Description of the SharePoint Action.
    /// </summary>
    [ActionPresentation(Presents = typeof(SharePointAction))]
    public class SharePointPresentation : ActionPresentation
    {
        #region Overrides/Properties

        /// <summary>
        /// Get the 16X16 icon of the SharePoint Action
        /// </summary>
        public override Icon ActionIcon16
        {
            // Every icon size is cut from the one combo icon resource, so changing that resource
            // changes all sizes together.
            get { return IconHelper.GetSize16(R.ActionSharPoint); }
        }

        /// <summary>
        /// Get the 32X32 icon of the SharePoint Action.
        /// </summary>
        public override Icon ActionIcon32
        {
            get { return IconHelper.GetSize32(R.ActionSharPoint); }
        }

        /// <summary>
        /// Get the 48X48 icon of the SharePoint Action.
        /// </summary>
        public override Icon ActionIcon48
        {
            get { return IconHelper.GetSize48(R.ActionSharPoint); }
        }

        /// <summary>
        /// Get the 64X64 icon of the SharePoint Action. 
        /// </summary>
        public override Icon ActionIcon64
        {
            get { return IconHelper.GetSize64(R.ActionSharPoint); }
        }

        /// <summary>
        /// Get the combo icon of the SharePoint Action.
        /// </summary>
        public override Icon ActionIconCombo
        {
            // Returned as is, without resizing, unlike the fixed-size icons above.
            get { return R.ActionSharPoint; }
        }

        /// <summary>
        /// Get VectorDrawingBrush string of the SharePoint Action
        /// </summary>
        public override string VectorDrawingBrush
        {
            // An empty string means no vector brush is supplied, so the host has only the icon
            // images to draw.
            get { return string.Empty; }
        }

        #endregion
    }
}
