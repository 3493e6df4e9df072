/*
 * Edits an upload-files activity that has two input modes, selected by a radio button. One mode
 * uses a local file and a remote file, and the other uses a source and a file URL. When
 * ActivityChanged fires, the binder is taken as the data context, the session reloads and the
 * metatag grid is pointed at the binder's metatag list. Two browse buttons open SharePoint dialogs
 * as modal windows. Their callbacks fill in the remote path or the file URL, or they rebuild the
 * metatag rows from the fields the user picked. ActivityChanging stores the session and then the
 * binder.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

#endregion

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(UploadFilesActivity))]
    public partial class UploadFilesEditor
    {
        public UploadFilesEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            // The grid is reset and linked to this pane before any binder exists, and
            // ActivityChanged later gives it the binder's metatag list.
            metatagGridControl.Reset();
            metatagGridControl.ParentPropertyPane = this;
            ActivityChanged += UploadFilesEditor_ActivityChanged;
            ActivityChanging += UploadFilesEditor_ActivityChanging;
            ActivityValidating += UploadFilesEditor_ActivityValidating;
        }

        /// <summary>
        /// Typed view of DataContext that is null when the context holds any other type.
        /// </summary>
        public UploadFilesBinder Binder
        {
            get { return DataContext as UploadFilesBinder; }
            set { DataContext = value; }
        }

        private void UploadFilesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid, so an early return from any field check rejects the activity.
            args.IsValid = false;

            // IsChecked is a nullable bool, so an unset or indeterminate radio falls through to
            // the source and file URL checks.
            if (rdbMultiple.IsChecked == true)
            {
                //local file
                if (!Validate(txtLocalFile, !string.IsNullOrEmpty(txtLocalFile.Text), R.ErrorSharePointMissingLocalFile))
                    return;

                //remote file
                if (!Validate(txtRemoteFile, !string.IsNullOrEmpty(txtRemoteFile.Text), R.ErrorSharePointMissingRemoteFile))
                    return;

            }
            else
            {
                //source
                if (!Validate(txtSource, !string.IsNullOrEmpty(txtSource.Text), R.ErrorSharePointMissingSource))
                    return;

                //file url
                if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), R.ErrorSharePointMissingFileUrl))
                    return;

            }

            // The session is checked only once the fields of the selected mode have passed.
            if (!(sessionCtrl.Validate()))
            {
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        /// <summary>
        /// The metatag grid works on Binder.MetatagList itself. Binder.Save runs last, after the
        /// session is stored.
        /// </summary>
        private void UploadFilesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // save session data
            sessionCtrl.Save();
            
            Binder.Save(args.Parameters, this);
        }
        private void UploadFilesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as UploadFilesBinder;

            //load session data
            sessionCtrl.Load();

            //the grid edits the binder's metatag list
            metatagGridControl.MetatagList = Binder.MetatagList;
            // Opened after the binder, session and grid list are in place.
            expSite.IsExpanded = true;
        }
        private void txtRemoteFile_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Lists Files objects. Cancel closes the dialog, a library title fills the remote
                // path, and a field list rebuilds the metatags. ShowDialog blocks until the dialog
                // closes.
                var sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.Files);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.sharePointBrowserItemsHandler += new SharePointTitlesBrowser.SharePointBrowserItemsHandler(sharePointBrowser_sharePointBrowserItemsHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception e)
            {
                // Any error while building or showing the dialog is reported only by its message,
                // and the click is still marked handled.
                MessageBox.Show(e.Message);
            }
            finally
            {
                //If we don't set this to true, both the 'event-handler' and our 'event-receiver' will animate a click
                //We tell the handler that *we* want to handle the click, and that it shouldn't.
                args.Handled = true;
            }
        }

        private void sharePointBrowser_sharePointBrowserItemsHandler(List<FieldConstruct> fields)
        {
            // Reset runs first, and then each field adds one metatag named by its ColumnName. No
            // other field data is copied.
            metatagGridControl.Reset();
            foreach (FieldConstruct field in fields)
            {
                metatagGridControl.MetatagList.Add(new MetatagConstruct() { Name = field.ColumnName });
            }
        }

        private void sharePointBrowser_sharePointBrowserHandler(string librarytitle)
        {
            // A null, empty or whitespace title leaves the remote path unchanged.
            if (!string.IsNullOrWhiteSpace(librarytitle))
            {
                txtRemoteFile.Text = librarytitle + Path.AltDirectorySeparatorChar + "*.*";
            }
        }
        /// <summary>
        /// The dialog closes itself through the sender it passes in.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Browses for a single document, so no field list comes back and the metatag grid
                // is left as it is.
                var sharePointBrowser = new SharePointBrowser(this);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(fileUrlBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(fileUrlBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                //If we don't set this to true, both the 'event-handler' and our 'event-receiver' will animate a click
                //We tell the handler that *we* want to handle the click, and that it shouldn't.
                args.Handled = true;
            }
        }
        /// <summary>
        /// The chosen path is copied as it is, with no check for empty text.
        /// </summary>
        private void fileUrlBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtFileUrl.Text = documentPath;
        }
        /// <summary>
        /// Closes the SharePointBrowser that raised the cancel.
        /// </summary>
        private void fileUrlBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointBrowser).Close();
        }
    }
}
