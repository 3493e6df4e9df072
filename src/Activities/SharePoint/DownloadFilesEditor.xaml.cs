/*
 * Edits a SharePoint file-download activity in a WPF property pane. The constructor hooks three
 * activity events: on change, the binder arrives through the event args and the session control
 * loads; on changing, the session control saves and then the binder writes the parameters; on
 * validating, the required text boxes are checked for the chosen mode and then the session. Two
 * browse buttons open modal dialogs whose callbacks fill a text box. Binder lives in DataContext,
 * so it and the XAML bindings share one object.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using System;
using System.Windows;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(DownloadFilesActivity))]
    public partial class DownloadFilesEditor : ActivityPropertyPane
    {
        public DownloadFilesEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += DownloadFilesEditor_ActivityChanged;
            this.ActivityChanging += DownloadFilesEditor_ActivityChanging;
            this.ActivityValidating += DownloadFilesEditor_ActivityValidating;
        }

        public DownloadFilesBinder Binder
        {
            // Yields null when DataContext is not a DownloadFilesBinder, and the save in
            // ActivityChanging would then fail on the null.
            get { return this.DataContext as DownloadFilesBinder; }
            set { this.DataContext = value; }
        }

        #region Activity and Editor Events

        private void DownloadFilesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return below leaves the activity invalid; only a
            // passing session check sets it true.
            args.IsValid = false;

            // IsChecked is a nullable bool, so an indeterminate (null) state falls through to the
            // single-file fields.
            if (rdbMultiple.IsChecked == true)
            {
                // Stops at the first empty field, so an empty remote file means the local file is
                // not checked in this pass.
                if (!Validate(txtRemoteFile, !String.IsNullOrEmpty(txtRemoteFile.Text), R.ErrorSharePointMissingRemoteFile)) return;
                if (!Validate(txtLocalFile, !String.IsNullOrEmpty(txtLocalFile.Text), R.ErrorSharePointMissingLocalFile)) return;
            }
            else
            {
                if (!Validate(txtFileUrl, !String.IsNullOrEmpty(txtFileUrl.Text), R.ErrorSharePointMissingFileUrl)) return;
                if (!Validate(txtDestination, !String.IsNullOrEmpty(txtDestination.Text), R.ErrorSharePointMissingDestination)) return;
            }
                

            // The session is checked only once the fields pass; on failure its expander is opened
            // so the session settings are in view.
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void DownloadFilesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The session control saves before the binder writes args.Parameters.
            sessionCtrl.Save();
            Binder.Save(args.Parameters, this);
        }

        private void DownloadFilesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // `as` yields null if the event carries a binder of another type.
            this.Binder = args.Binder as DownloadFilesBinder;
            sessionCtrl.Load();

            expSite.IsExpanded = true;
        }

        #endregion

        /// <summary>
        /// Opens a modal browser of library titles; any exception is shown in a message box, and
        /// Handled is set in finally either way.
        /// </summary>
        private void txtRemoteFile_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.Library);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += sharePointBrowser_sharePointBrowserCancel;
                sharePointBrowser.sharePointBrowserHandler += sharePointBrowser_sharePointBrowserHandler;
                sharePointBrowser.ShowDialog();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }

        private void sharePointBrowser_sharePointBrowserHandler(string librarytitle)
        {
            if (!String.IsNullOrWhiteSpace(librarytitle))
                txtRemoteFile.Text = String.Concat(librarytitle, System.IO.Path.AltDirectorySeparatorChar, "*.*");
        }
        /// <summary>
        /// Closes the dialog that raised the cancel.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        /// <summary>
        /// Same pattern as the library browser, but the dialog returns a single document path.
        /// </summary>
        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointBrowser sharePointBrowser = new SharePointBrowser(this);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += fileUrlBrowser_sharePointBrowserCancel;
                sharePointBrowser.sharePointBrowserHandler += fileUrlBrowser_sharePointBrowserHandler;
                sharePointBrowser.ShowDialog();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }

        private void fileUrlBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The path is stored as given, with no blank check, unlike the library title handler.
            txtFileUrl.Text = documentPath;
        }

        private void fileUrlBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointBrowser).Close();
        }
    }
}
