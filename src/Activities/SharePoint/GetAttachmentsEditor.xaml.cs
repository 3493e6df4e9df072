/*
 * Property pane for GetAttachmentsActivity that takes a list title, an item id and a result
 * dataset name, plus session settings from an embedded session control. Showing an activity loads
 * the session control and opens the List expander, and the changing event saves the control first.
 * Validation checks the three text fields in order and then the session. A browse button opens a
 * modal SharePointTitlesBrowser in list mode whose pick fills the list title field.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources;
using BelveNex.Utilities.UI.Export;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(GetAttachmentsActivity), AutowireBinder = true)]
    public partial class GetAttachmentsEditor : ActivityPropertyPane
    {
        #region Constructor

        public GetAttachmentsEditor()
        {
            InitializeComponent();
            // The session control learns its pane here, ahead of the first Load, Save or Validate
            // call from the handlers.
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(GetAttachmentsEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(GetAttachmentsEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(GetAttachmentsEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public GetAttachmentsBinder Binder
        {
            // A DataContext of any other type yields null here instead of an exception.
            get { return DataContext as GetAttachmentsBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods

        private void GetAttachmentsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Set invalid up front so each early return keeps it that way.
            args.IsValid = false;

            // Fields are checked in the order list title, item id, result dataset, returning at
            // the first empty one. The session is validated only when all three have text.
            if (!Validate(txtListTitle, 
                !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList))
                return;

            if (!Validate(txtItemId, 
                !string.IsNullOrEmpty(txtItemId.Text), R.ErrorSharePointMissingListItemId))
                return;

            if (!Validate(txtResultDataset, 
                !string.IsNullOrEmpty(txtResultDataset.Text),  R.ErrorSharePointMissingDataset))
                return;

            if (!sessionCtrl.Validate())
            {
                // On session failure, the Session expander inside the control is opened.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void GetAttachmentsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves the session fields before the pane switches away from the current activity.
            sessionCtrl.Save();
        }

        private void GetAttachmentsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads the new activity's session values, then opens the List expander.
            sessionCtrl.Load();
            expList.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Overwrites the list title with the path returned by the browser.
            this.txtListTitle.Text = documentPath;
        }

        /// <summary>
        /// Closes the browser that raised the cancel, which returns control from ShowDialog.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        #endregion
        
        #region UI Hanlders

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // A new List-mode browser is built on every click, so its two callbacks are
                // subscribed once per dialog.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                // Owned by the action window so the dialog stays in front of it.
                sharePointBrowser.Owner = ActionWindow;

                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);

                // Modal call, and any selection has already written txtListTitle by the time it
                // returns.
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures are reported in a message box rather than rethrown.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The click counts as handled whether or not the browser could be shown.
                args.Handled = true;
            }
        }
        #endregion

    }
}
