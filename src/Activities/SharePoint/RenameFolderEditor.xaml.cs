/*
 * Edits a RenameFolderActivity, which needs a library title, the current folder and a new folder
 * name, plus the shared session settings. Before the activity changes, the session control saves
 * its values. Once the change is done, the control reloads them and the expander is opened.
 * Validation checks the three text fields in order and then the session control, stopping at the
 * first failure. A browse button opens a modal picker of library titles, and the selected title
 * fills the library box.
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
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for RenameFolderEditor.xaml
    /// </summary>

    [ActivityPresentation(Presents = typeof(RenameFolderActivity),
    AutowireBinder = true)]

    public partial class RenameFolderEditor : ActivityPropertyPane
    {
        public RenameFolderEditor()
        {
            // InitializeComponent builds the named XAML elements, so sessionCtrl can only be
            // linked to the pane after it runs.
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(RenameFolderEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(RenameFolderEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(RenameFolderEditor_ActivityValidating);
        }

        #region Properties

        /// <summary>
        /// The getter yields null when DataContext is unset or another type; the setter swaps the
        /// object the XAML bindings use.
        /// </summary>
        public RenameFolderBinder Binder
        {
            get
            {
                return DataContext as RenameFolderBinder;
            }
            set
            {
                DataContext = value;
            }
        }
        private void RenameFolderEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Invalid by default, so each early return below rejects the activity.
            args.IsValid = false;

            // Fields are checked as library, current folder, then new name; a null or empty value
            // stops at the first one, so only one error shows per attempt.
            if (!Validate(txtDocLibraryTitle, !string.IsNullOrEmpty(txtDocLibraryTitle.Text), R.ErrorSharePointMissingDocLibrary)) return;
            if (!Validate(txtFolder, !string.IsNullOrEmpty(txtFolder.Text), R.ErrorSharePointMissingFolder)) return;
            if (!Validate(txtNewFolder, !string.IsNullOrEmpty(txtNewFolder.Text), R.ErrorSharePointMissingNewName)) return;

            // Validating the common control
            if (!sessionCtrl.Validate())
            {
                // Expands the session section to expose the failing input; the activity stays
                // invalid.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void RenameFolderEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Keeps session input from being lost when the pane moves to another activity.
            sessionCtrl.Save();
        }

        private void RenameFolderEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Reloads session input for the activity now shown and opens the expander.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Places the title chosen in the picker into the library title box.
            txtDocLibraryTitle.Text = documentPath;
        }

        /// <summary>
        /// Closing the picker ends the blocked ShowDialog call in btnGo_Click.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The picker lists libraries; callbacks are wired before ShowDialog, which blocks
                // until the window is closed.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser( this, SharePointObject.Library);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception error)
            {
                // Any error from opening the picker is shown to the user instead of propagating.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // The click is marked handled whether or not the picker opened.
                args.Handled = true;
            }
        }
        #endregion Properties
    }
}
