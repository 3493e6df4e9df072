/*
 * Property pane for a check-out activity, built from a file URL text box and a shared session
 * control. Activity events drive it: before a switch the session control saves, and after a switch
 * it loads and the list item expander opens. Validation fails on an empty file URL without
 * consulting the session, and fails again if the session control rejects its settings. Browsing
 * for the URL shows a SharePoint browser as a modal dialog owned by the action window and copies
 * back whatever path it reports.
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
    [ActivityPresentation(Presents = typeof(CheckOutActivity), AutowireBinder = true)]
    public partial class CheckOutEditor : ActivityPropertyPane {
        public CheckOutEditor() {
            InitializeComponent();
            // Links the session control to this pane before any activity event handler is
            // attached.
            sessionCtrl.ActivePane = this;
            ActivityChanged += CheckOutEditor_ActivityChanged;
            ActivityChanging += CheckOutEditor_ActivityChanging;
            ActivityValidating += CheckOutEditor_ActivityValidating;
        }

        public CheckOutBinder Binder {
            get { return DataContext as CheckOutBinder; }
            set { DataContext = value; }
        }

        void CheckOutEditor_ActivityValidating(object sender, ActivityValidateEventArgs args) {
            args.IsValid = false;
            // An empty URL stops here, so session errors are surfaced only once a URL exists.
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), ResSharePoint.ErrorSharePointMissingFileUrl)) return;
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        void CheckOutEditor_ActivityChanging(object sender, ActivityChangingEventArgs args) {
            sessionCtrl.Save();
        }

        void CheckOutEditor_ActivityChanged(object sender, ActivityChangedEventArgs args) {
            // Refreshes the session fields from the activity now shown.
            sessionCtrl.Load();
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
                sharepointbrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors from opening the browser show only their message text.
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtFileUrl.Text = documentPath;
        }
        /// <summary>
        /// Expects the browser that raised the cancel as its sender.
        /// </summary>
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            ((sender as SharePointBrowser)).Close();
        }
    }
}
