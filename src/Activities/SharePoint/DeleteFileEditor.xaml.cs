/*
 * Property pane for a delete-file activity: one file URL box plus an embedded session control that
 * follows the selected activity. The pane saves the session control on ActivityChanging and loads
 * it on ActivityChanged, so edits belong to the activity that was active when they were made.
 * Before the activity is accepted, the URL must be non-empty and the session control must
 * validate, in that order. A browse button opens a modal SharePoint browser that writes its
 * selected path into the URL box.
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
    [ActivityPresentation(Presents = typeof(DeleteFileActivity), AutowireBinder = true)]
    public partial class DeleteFileEditor : ActivityPropertyPane {
        public DeleteFileEditor() {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += DeleteFileEditor_ActivityChanged;
            ActivityChanging += DeleteFileEditor_ActivityChanging;
            ActivityValidating += DeleteFileEditor_ActivityValidating;
        }

        public DeleteFileBinder Binder {
            // Null whenever DataContext holds anything other than a DeleteFileBinder.
            get { return DataContext as DeleteFileBinder; }
            set { DataContext = value; }
        }

        void DeleteFileEditor_ActivityValidating(object sender, ActivityValidateEventArgs args) {
            // Defaults to invalid; only the final branch marks the activity valid.
            args.IsValid = false;
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), ResSharePoint.ErrorSharePointMissingFileUrl)) return;
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        void DeleteFileEditor_ActivityChanging(object sender, ActivityChangingEventArgs args) {
            sessionCtrl.Save();
        }

        void DeleteFileEditor_ActivityChanged(object sender, ActivityChangedEventArgs args) {
            sessionCtrl.Load();
            // Opens the list item section each time an activity is shown.
            expListItem.IsExpanded = true;
        }

        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // A new browser is made on each click and owned by the action window, so it stays
                // above that window.
                SharePointBrowser sharepointbrowser = new SharePointBrowser(this);
                sharepointbrowser.Owner = ActionWindow;
                sharepointbrowser.sharePointBrowserCancel += new SharePointBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharepointbrowser.sharePointBrowserHandler += new SharePointBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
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

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Runs when the browser reports a selection and replaces the typed URL.
            txtFileUrl.Text = documentPath;
        }
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            ((sender as SharePointBrowser)).Close();
        }
    }
}
