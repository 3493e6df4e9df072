/*
 * Property pane for DownloadAttachmentActivity that collects a list title, an item id, an
 * attachment name and a destination, with session settings held by an embedded session control.
 * Showing an activity loads the session control and opens the List expander, and before the
 * activity changes the control saves. Validation checks the four text fields in order and then the
 * session. The browse button opens a modal SharePointTitlesBrowser in list mode. Its selection
 * callback writes the chosen title into the list field, and its cancel callback closes the window.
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
    [ActivityPresentation(Presents = typeof(DownloadAttachmentActivity), AutowireBinder = true)]
    public partial class DownloadAttachmentEditor : ActivityPropertyPane
    {
        #region Constructor

        public DownloadAttachmentEditor()
        {
            InitializeComponent();
            // Hands the session control its owning pane before any handler below can load, save or
            // validate it.
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(DownloadAttachmentEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(DownloadAttachmentEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(DownloadAttachmentEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public DownloadAttachmentBinder Binder
        {
            // Returns null rather than throwing when the DataContext is not a
            // DownloadAttachmentBinder.
            get { return DataContext as DownloadAttachmentBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods

        private void DownloadAttachmentEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Cleared first so every early return below leaves the activity invalid.
            args.IsValid = false;

            // Checks stop at the first empty field, in the order list, item id, attachment,
            // destination. The session is checked only once all four have text.
            if (!Validate(txtListTitle, 
                !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList))
                return;

            if (!Validate(txtItemId, 
                !string.IsNullOrEmpty(txtItemId.Text), R.ErrorSharePointMissingListItemId))
                return;

            if (!Validate(txtAttachment, 
                !string.IsNullOrEmpty(txtAttachment.Text), R.ErrorSharePointMissingAttachment))
                return;

            if (!Validate(txtDestination, 
                !string.IsNullOrEmpty(txtDestination.Text), R.ErrorSharePointMissingDestination))
                return;

            if (!sessionCtrl.Validate())
            {
                // A failed session check opens the control's Session expander instead of a pane
                // expander.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void DownloadAttachmentEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves the session fields for the activity that is about to be replaced.
            sessionCtrl.Save();
        }

        private void DownloadAttachmentEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads the session values for the newly shown activity, then opens the List expander.
            sessionCtrl.Load();
            expList.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The path chosen in the browser replaces whatever list title was typed.
            this.txtListTitle.Text = documentPath;
        }

        /// <summary>
        /// The sender is the browser window that raised the cancel, and closing it ends its
        /// ShowDialog call in btnGo_Click.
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
                // Each click builds a new browser in List mode, so the handlers below attach to
                // this instance alone and do not pile up across clicks.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                // With the action window as owner, the modal browser stays above it.
                sharePointBrowser.Owner = this.ActionWindow;

                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);

                // Blocks until the browser closes, and the selection callback updates txtListTitle
                // during this call.
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors while creating or showing the browser are shown to the user instead of
                // propagating.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Marks the click handled whether the dialog opened or failed.
                args.Handled = true;
            }
        }
        #endregion

    }
}
