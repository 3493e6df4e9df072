/*
 * Property pane for a copy-file activity with two path boxes, a source file URL and a destination,
 * plus a shared session control. The session control saves its state when the pane leaves an
 * activity and loads it when a new one arrives. Each path box has its own browse button. Both
 * buttons open a modal SharePoint browser and share one cancel handler that closes it, but each
 * wires a different path handler so the chosen path lands in the right box. Validation checks the
 * two boxes in order and only then the session.
 */
using BelveNex.Plugins.UI.WPF.Controls;
using System;
using System.Windows;
using ResSharePoint = BelveNex.Resources.Plugins.SharePoint.R;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint.UI.Controls;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint {
    [ActivityPresentation(Presents = typeof(CopyFileActivity), AutowireBinder = true)]
    public partial class CopyFileEditor : ActivityPropertyPane {
        public CopyFileEditor() {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += CopyFileEditor_ActivityChanged;
            ActivityChanging += CopyFileEditor_ActivityChanging;
            ActivityValidating += CopyFileEditor_ActivityValidating;
        }

        public CopyFileBinder Binder {
            get { return DataContext as CopyFileBinder; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Starts invalid; source then destination must be non-empty before the session is checked.
        /// Each empty box gets the message that names it.
        /// </summary>
        void CopyFileEditor_ActivityValidating(object sender, ActivityValidateEventArgs args) {
            args.IsValid = false;
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), ResSharePoint.ErrorSharePointMissingFileUrl)) return;
            if (!Validate(txtDestination, !string.IsNullOrEmpty(txtDestination.Text), ResSharePoint.ErrorSharePointMissingDestination)) return;
            if (!sessionCtrl.Validate())
            {
                // A failing session check opens its expander and leaves the activity invalid.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        void CopyFileEditor_ActivityChanging(object sender, ActivityChangingEventArgs args) {
            // Saving before the switch keeps session edits with the activity being left.
            sessionCtrl.Save();
        }

        void CopyFileEditor_ActivityChanged(object sender, ActivityChangedEventArgs args) {
            sessionCtrl.Load();
            // Runs after the new activity is in place, then expands the list item section.
            expListItem.IsExpanded = true;
        }

        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointBrowser sharepointbrowser = new SharePointBrowser(this);
                sharepointbrowser.Owner = ActionWindow;
                sharepointbrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharepointbrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                // Blocks until the browser closes; the source path handler may run during that
                // time.
                sharepointbrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                // Handled is set even if the browser could not be created or shown.
                args.Handled = true;
            }
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtFileUrl.Text = documentPath;
        }
        /// <summary>
        /// Shared by both browse buttons; it closes whichever browser sent the cancel.
        /// </summary>
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            ((sender as SharePointBrowser)).Close();
        }

        private void txtDestination_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointBrowser sharepointbrowser = new SharePointBrowser(this);
                sharepointbrowser.Owner = ActionWindow;
                sharepointbrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                // This is the only difference from the source button: the selected path goes to
                // the destination box.
                sharepointbrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(Destination_sharePointBrowserHandler);
                sharepointbrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }

        /// <summary>
        /// Overwrites any destination already typed with the browser's path.
        /// </summary>
        void Destination_sharePointBrowserHandler(string documentPath)
        {
            txtDestination.Text = documentPath;
        }
    }
}
