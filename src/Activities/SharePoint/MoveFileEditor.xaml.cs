/*
 * Edits a MoveFileActivity, which needs a source file URL and a destination besides the shared
 * session settings. Session values are saved before the pane switches activity and loaded after.
 * Validation checks the file URL, the destination and then the session control, in that order,
 * stopping at the first failure. Each of the two text boxes has its own browse button. Both open
 * the same kind of modal SharePoint browser and share one cancel handler. Each subscribes a
 * different selection handler, so the chosen path lands in the box whose button was pressed.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.Collections;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for MoveFileEditor.xaml
    /// </summary>

    [ActivityPresentation(Presents = typeof(MoveFileActivity),
    AutowireBinder = true)]
    public partial class MoveFileEditor : ActivityPropertyPane
    {
        public MoveFileEditor()
        {
            // sessionCtrl is created by InitializeComponent and is linked to this pane immediately
            // afterwards.
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(MoveFileEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(MoveFileEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(MoveFileEditor_ActivityValidating);
        }

        #region Properties

        /// <summary>
        /// Yields null if DataContext is unset or holds some other type; assigning it rebinds the
        /// XAML.
        /// </summary>
        public MoveFileBinder Binder
        {
            get
            {
                return DataContext as MoveFileBinder;
            }
            set
            {
                DataContext = value;
            }
        }
        private void MoveFileEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Begins as invalid so any early return rejects the activity.
            args.IsValid = false;

            // Null or empty text fails; the source is checked before the destination, so only the
            // first gap is reported.
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), R.ErrorSharePointMissingFileUrl)) return;
            if (!Validate(txtDestination, !string.IsNullOrEmpty(txtDestination.Text), R.ErrorSharePointMissingDestination)) return;

            // Validating the common control
            if (!sessionCtrl.Validate())
            {
                // Shows the session section when its own validation fails; IsValid is left false.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void MoveFileEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves session input before the activity changes.
            sessionCtrl.Save();
        }

        private void MoveFileEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads session input for the new activity and opens the expander.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }
        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // This browser reports its choice to sharePointBrowser_sharePointBrowserHandler,
                // which fills the source URL box.
                SharePointBrowser sharePointBrowser = new SharePointBrowser(this);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception error)
            {
                // Failures opening the browser are shown in a message box.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // The button event is marked handled on both the success path and the failure
                // path.
                args.Handled = true;
            }
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Only the source box is written here; the destination has its own handler.
            txtFileUrl.Text = documentPath;
        }

        /// <summary>
        /// Used by both browse buttons; closing the browser lets whichever ShowDialog call is
        /// waiting return.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointBrowser).Close();
        }

        private void txtDestination_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Same browser as for the source, but it reports to
                // Destination_sharePointBrowserHandler, so the pick goes into the destination box.
                SharePointBrowser sharePointBrowser = new SharePointBrowser(this);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(Destination_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception error)
            {
                // Errors while opening the destination browser are reported instead of thrown.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // Marks the click handled even if the browser could not be shown.
                args.Handled = true;
            }
        }

        private void Destination_sharePointBrowserHandler(string documentPath)
        {
            // The selected path replaces the destination text.
            txtDestination.Text = documentPath;
        }
        #endregion Properties
    }
}
