/*
 * Edits a describe-list activity, which needs a list title and a result dataset name.
 * ActivityChanged loads the session control and opens the list item expander, ActivityChanging
 * saves the session control, and ActivityValidating checks both text fields, then the session
 * options. btnGo_Click opens a modal list browser whose selection fills txtListTitle. Binder is
 * only a typed view of DataContext; this pane does not set or save it.
 */
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using System.Windows;
using BelveNex.Plugins.SharePoint.Actions;
using System;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(DescribeListActivity), AutowireBinder = true)]
    public partial class DescribeListEditor : Plugins.UI.WPF.ActivityPropertyPane
    {
        public DescribeListEditor()
        {
            InitializeComponent();

            // Linked before the event handlers are attached, so the session control already knows
            // its pane when Load or Save first runs.
            this.sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(DescribeListEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(DescribeListEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(DescribeListEditor_ActivityValidating);
        }

        public DescribeListBinder Binder
        {
            // The cast gives null if DataContext holds anything but a DescribeListBinder.
            get { return this.DataContext as DescribeListBinder; }
            set { this.DataContext = value; }
        }

        void DescribeListEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Any return before the last line leaves the activity reported as invalid.
            args.IsValid = false;

            if (!Validate(this.txtListTitle, !string.IsNullOrEmpty(this.txtListTitle.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingList)) return;

            // Reached only once the list title is non-empty; an empty dataset name stops
            // validation here, before the session options are checked.
            if (!Validate(this.txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingDataset)) return;

            //Validate generic session options
            if (!this.sessionCtrl.Validate())
            {
                // Expanding the session section shows the user which settings failed.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }
        void DescribeListEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void DescribeListEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();

            this.expListItem.IsExpanded = true;
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtListTitle.Text = documentPath;
        }

        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The browser lists SharePoint lists; while it is shown modally, a selection fills
                // txtListTitle and a cancel closes the window through the handlers above.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors from building or showing the browser are reported in a message box, not
                // thrown onward.
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true; //Required for correct behaviour
            }
        }
    }
}
