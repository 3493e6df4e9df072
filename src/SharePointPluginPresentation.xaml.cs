/*
 * Marks an empty AmPresentation subclass, through its attributes, as the WPF presentation of
 * SharePointPlugin; all behaviour comes from the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.UI
{
    /// <summary>
    /// AutoDual with the fixed Guid exposes the class to COM under that same identity.
    /// </summary>
    [PluginPresentation(Ui = typeof(WpfUi))]
    [PluginAttribute(DefinedBy = typeof(SharePointPlugin))]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F2F5B926-17EC-4ECA-8F79-C363BBA468FB")]
    public class SharePointPluginPresentation : AmPresentation
    {
        #region Constructors

        /// <summary>
        /// COM creation needs this public parameterless constructor.
        /// </summary>
        public SharePointPluginPresentation()
        {
        }
        #endregion
    }
}
