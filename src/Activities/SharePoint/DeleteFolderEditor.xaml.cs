/*
 * Edits a DeleteFolderActivity, where the only field of its own is the folder path. Other input
 * goes through the shared session control. Session values are saved just before the pane switches
 * activity and loaded again right after. Validation requires a non-empty folder and then a valid
 * session. The folder box's browse button opens a modal SharePoint browser, and the path chosen
 * there replaces the folder text.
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
    /// Interaction logic for DeleteFolderEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(DeleteFolderActivity),
    AutowireBinder = true)]
    public partial class DeleteFolderEditor : ActivityPropertyPane
    {
        public DeleteFolderEditor()
        {
            // sessionCtrl is one of the elements InitializeComponent creates, so it can only be
            // linked to this pane after that call.
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(DeleteFolderEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(DeleteFolderEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(DeleteFolderEditor_ActivityValidating);
        }

        #region Properties

        /// <summary>
        /// Returns null when DataContext is unset or not a DeleteFolderBinder; setting it rebinds
        /// the XAML against the new object.
        /// </summary>
        public DeleteFolderBinder Binder
        {
            get
            {
                return DataContext as DeleteFolderBinder;
            }
            set
            {
                DataContext = value;
            }
        }
        private void DeleteFolderEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Defaults to invalid; only the final branch can accept the activity.
            args.IsValid = false;

            // A null or empty folder stops validation here, before the session control is checked.
            if (!Validate(txtFolder, !string.IsNullOrEmpty(txtFolder.Text), R.ErrorSharePointMissingFolder)) return;

            // Validating the common control
            if (!sessionCtrl.Validate())
            {
                // Expands the session section so the user sees which session input failed; the
                // activity stays invalid.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void DeleteFolderEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves session settings before another activity replaces the current one.
            sessionCtrl.Save();
        }

        private void DeleteFolderEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads session settings for the newly shown activity and opens the expander.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void txtFolder_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The browser is modal and owned by the action window; callbacks must be wired
                // before ShowDialog, which blocks until it closes.
                SharePointBrowser sharePointBrowser = new SharePointBrowser(this);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception error)
            {
                // Any failure opening the browser is shown to the user rather than thrown.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // Runs on success and on failure, so the button event is marked handled either
                // way.
                args.Handled = true;
            }
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The path picked in the browser overwrites whatever the folder box held.
            txtFolder.Text = documentPath;
        }

        /// <summary>
        /// Closing the browser ends the ShowDialog call in txtFolder_FileBrowserButtonClicked.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointBrowser).Close();
        }
        #endregion Properties
    }
}
