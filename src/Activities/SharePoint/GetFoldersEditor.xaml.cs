/*
 * Edits a GetFoldersActivity by collecting a library title and the name of a result dataset
 * alongside the shared session settings. The pane's activity events save the session control
 * before a switch and reload it afterwards, opening the expander. The validating event checks the
 * library title, then the dataset, then the session control, and accepts the activity only when
 * all three pass. A browse button opens a modal picker of library titles whose selection fills the
 * library title box.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.Collections;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for GetFoldersEditor.xaml
    /// </summary>

    [ActivityPresentation(Presents = typeof(GetFoldersActivity),
    AutowireBinder = true)]

    public partial class GetFoldersEditor : ActivityPropertyPane
    {

        public GetFoldersEditor()
        {
            // Named XAML elements such as sessionCtrl exist only once InitializeComponent has run.
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            // Method-group subscriptions; these behave the same as the explicit delegate
            // constructions used in the sibling editors.
            ActivityChanged += GetFoldersEditor_ActivityChanged;
            ActivityChanging += GetFoldersEditor_ActivityChanging;
            ActivityValidating += GetFoldersEditor_ActivityValidating;
        }

        #region Properties

        /// <summary>
        /// Null unless DataContext holds a GetFoldersBinder; the setter replaces the object the
        /// XAML binds to.
        /// </summary>
        public GetFoldersBinder Binder
        {
            get
            {
                return DataContext as GetFoldersBinder;
            }
            set
            {
                DataContext = value;
            }
        }

        private void GetFoldersEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Cleared first so every early return rejects the activity.
            args.IsValid = false;

            // Empty or null text fails; the library title is checked before the dataset, so only
            // one missing field is reported per pass.
            if (!Validate(txtLibraryTitle, !string.IsNullOrEmpty(txtLibraryTitle.Text), R.ErrorSharePointMissingDocLibrary)) return;
            if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset)) return;

            // Validating the common control
            if (!sessionCtrl.Validate())
            {
                // The session section is expanded to reveal the failing input, and IsValid remains
                // false.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void GetFoldersEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Persists session input before the pane is reused for another activity.
            sessionCtrl.Save();
        }

        private void GetFoldersEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Restores session input for the activity just shown, then expands the expander.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string librarytitle)
        {
            // Takes the title chosen in the picker and shows it in the library title box.
            txtLibraryTitle.Text = librarytitle;
        }

        /// <summary>
        /// Closing the picker returns control to ShowDialog in btnGo_Click.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The picker is asked for libraries; its callbacks are attached before ShowDialog,
                // which blocks until the window closes.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.Library);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception error)
            {
                // Errors from creating or showing the picker become a message box instead of an
                // exception.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // The click is marked handled even when the picker failed to open.
                args.Handled = true;
            }
        }
        #endregion Properties
    }
}
