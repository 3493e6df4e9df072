/*
 * A WPF property pane for the add-attachment activity. The constructor hooks three pane events.
 * Validation requires a list title, an item id and an attachment, and then asks the embedded
 * session control to validate itself. Session settings are saved before the activity changes and
 * reloaded after it changes. A list-picker dialog, opened from a file-browser button, writes the
 * chosen title back into the list field through a callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for AddAttachmentEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(AddAttachmentActivity), AutowireBinder = true)]
    public partial class AddAttachmentEditor : ActivityPropertyPane
    {
        public AddAttachmentEditor()
        {
            InitializeComponent();
            // InitializeComponent creates the named XAML elements, so sessionCtrl exists only
            // after that call; the session control is given a reference to this pane.
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(AddAttachmentEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(AddAttachmentEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(AddAttachmentEditor_ActivityValidating);
        }

        /// <summary>
        /// Hides the base Binder and keeps the binder in DataContext so that XAML bindings see it;
        /// the getter returns null if DataContext holds any other type.
        /// </summary>
        public new AddAttachmentBinder Binder
        {
            get
            {
                return this.DataContext as AddAttachmentBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void AddAttachmentEditor_ActivityValidating(Object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so every early return below reports failure; only passing all
            // checks reaches the final true.
            args.IsValid = false;

            if (!Validate(txtListTitle, !String.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList))
                return;

            if (!Validate(txtItemId, !String.IsNullOrEmpty(txtItemId.Text), R.ErrorSharePointMissingListItemId))
                return;

            if (!Validate(txtAttachment, !String.IsNullOrEmpty(txtAttachment.Text), R.ErrorSharePointMissingAttachment))
                return;

            // Field checks run first, so a session error appears only once the list, item id and
            // attachment are all filled; its expander is opened so the problem is visible.
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        private void AddAttachmentEditor_ActivityChanging(Object sender, ActivityChangingEventArgs args)
        {
            // Only the session control's settings are written out here; this pane makes no
            // Binder.Save call.
            sessionCtrl.Save();
        }

        private void AddAttachmentEditor_ActivityChanged(Object sender, ActivityChangedEventArgs args)
        {
            // The binder is not reassigned from the event arguments here, unlike sibling panes;
            // session settings are reloaded and the list section opened.
            sessionCtrl.Load();

            expList.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Called by the browser dialog with the selected list title, which replaces whatever
            // was typed.
            txtListTitle.Text = documentPath;
        }

        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The browser is built to list SharePoint lists and is owned by the action window,
                // so the dialog stays on top of it.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                // Modal, so both callbacks run while this call blocks.
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ee)
            {
                // Any failure while creating or showing the dialog is shown to the user instead of
                // propagating.
                MessageBox.Show(ee.Message);
            }
            finally
            {
                // Runs whether or not the dialog succeeded, so the button click is always marked
                // handled.
                args.Handled = true;
            }
        }    
    }
}
