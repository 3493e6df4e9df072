/*
 * Property pane for an undo-check-out activity, pairing a file URL text box with a session control
 * that loads and saves alongside the pane's activity events. Switching away saves the session
 * control; arriving at an activity loads it and expands the list item section. Validation reports
 * a missing URL before it asks the session control, and opens the session expander when that check
 * fails. The URL can be typed or picked in a modal SharePoint browser.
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
    [ActivityPresentation(Presents = typeof(UndoCheckOutActivity), AutowireBinder = true)]
    public partial class UndoCheckOutEditor : ActivityPropertyPane {
        public UndoCheckOutEditor() {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += UndoCheckOutEditor_ActivityChanged;
            ActivityChanging += UndoCheckOutEditor_ActivityChanging;
            ActivityValidating += UndoCheckOutEditor_ActivityValidating;
        }

        /// <summary>
        /// Typed access to DataContext; the getter yields null for any other type.
        /// </summary>
        public UndoCheckOutBinder Binder {
            get { return DataContext as UndoCheckOutBinder; }
            set { DataContext = value; }
        }

        void UndoCheckOutEditor_ActivityValidating(object sender, ActivityValidateEventArgs args) {
            args.IsValid = false;
            // When Validate returns false, the check ends here with IsValid still false.
            if (!Validate(txtFileUrl, !string.IsNullOrEmpty(txtFileUrl.Text), ResSharePoint.ErrorSharePointMissingFileUrl)) return;
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        void UndoCheckOutEditor_ActivityChanging(object sender, ActivityChangingEventArgs args) {
            // Must run before the switch so the session settings stay with the old activity.
            sessionCtrl.Save();
        }

        void UndoCheckOutEditor_ActivityChanged(object sender, ActivityChangedEventArgs args) {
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
                // Waits here until the browser window is closed.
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
            txtFileUrl.Text = documentPath;
        }
        /// <summary>
        /// Closes the browser passed as sender; a sender of any other type makes the cast null.
        /// </summary>
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            ((sender as SharePointBrowser)).Close();
        }
    }
}
