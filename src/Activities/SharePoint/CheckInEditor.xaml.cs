/*
 * Edits a check-in activity through a file URL box and an embedded session control. The pane saves
 * the session control's state when it is about to leave an activity and reloads it once a new one
 * is shown, so the control reflects the current activity. Validation requires a non-empty file URL
 * first and only then asks the session control. A browse button opens a modal SharePoint browser,
 * and the path it selects replaces the URL text.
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
    [ActivityPresentation(Presents = typeof(CheckInActivity), AutowireBinder = true)]
    public partial class CheckInEditor : ActivityPropertyPane {
        public CheckInEditor() {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += CheckInEditor_ActivityChanged;
            ActivityChanging += CheckInEditor_ActivityChanging;
            ActivityValidating += CheckInEditor_ActivityValidating;
        }

        public CheckInBinder Binder {
            get { return DataContext as CheckInBinder; }
            set { DataContext = value; }
        }

        void CheckInEditor_ActivityValidating(object sender, ActivityValidateEventArgs args) {
            // Set to false up front so that every early return below leaves the activity invalid.
            args.IsValid = false;
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), ResSharePoint.ErrorSharePointMissingFileUrl)) return;
            if (!sessionCtrl.Validate())
            {
                // Opens the session section so the user can see why validation failed; IsValid
                // stays false.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        void CheckInEditor_ActivityChanging(object sender, ActivityChangingEventArgs args) {
            // Stores session edits on the outgoing activity before the switch happens.
            sessionCtrl.Save();
        }

        void CheckInEditor_ActivityChanged(object sender, ActivityChangedEventArgs args) {
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void txtFileUrl_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // A new browser is built on each click, so both handlers attach to this instance
                // only.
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
                // The click is marked handled even when building or showing the browser threw.
                args.Handled = true;
            }
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtFileUrl.Text = documentPath;
        }
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            ((sender as SharePointBrowser)).Close();
        }
    }
}
