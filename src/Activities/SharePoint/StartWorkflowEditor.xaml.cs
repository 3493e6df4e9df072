/*
 * Edits a StartWorkflowActivity in a property pane: the constructor hooks the pane's changed,
 * changing and validating events, and the binder kept in DataContext holds the values they load
 * and save. Validation needs a workflow name and a valid session, and also a list and an item ID
 * when the workflow type combo is on ListItem. Two browse buttons each open a modal
 * SharePointTitlesBrowser, one for lists and one for workflows. The browser's handler event writes
 * the picked title into the matching text box, and its cancel event closes the dialog.
 */
using System;
using System.Windows;
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Configuration;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for StartWorkflowEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(StartWorkflowActivity))]
    public partial class StartWorkflowEditor : ActivityPropertyPane
    {
        public StartWorkflowEditor()
        {
            InitializeComponent();

            this.sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(StartWorkflowEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(StartWorkflowEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(StartWorkflowEditor_ActivityValidating);
        }

        /// <summary>
        /// DataContext is the storage, so the getter yields null for any other DataContext type.
        /// </summary>
        public StartWorkflowBinder Binder
        {
            set { this.DataContext = value; }
            get { return this.DataContext as StartWorkflowBinder; }
        }

        void StartWorkflowEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return fails validation.
            args.IsValid = false;

            if (!Validate(this.txtWorkflowName, !String.IsNullOrEmpty(this.txtWorkflowName.Text), R.ErrorSharePointMissingWorkflowName))
                return;

            // Compares the combo's index with the enum value, so the combo's items must be in
            // SharePointWorkflowType order; other workflow types skip the list and item checks.
            if (this.cmbWorkflowType.SelectedIndex == (int)SharePointWorkflowType.ListItem)
            {
                if (!Validate(this.txtList, !String.IsNullOrEmpty(this.txtList.Text), R.ErrorSharePointMissingList))
                    return;

                if (!Validate(this.txtItemID, !String.IsNullOrEmpty(this.txtItemID.Text), R.ErrorSharePointMissingListItemId))
                    return;
            }

            if (!this.sessionCtrl.Validate())
            {
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void StartWorkflowEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }

        void StartWorkflowEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The new binder becomes the DataContext before the session control loads, so Load
            // runs with it already set.
            this.Binder = args.Binder as StartWorkflowBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Fills the list box from the list browser's selection; btnWorkflow_Click later passes
            // this text as ListTitle.
            this.txtList.Text = documentPath;
        }
        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        /// <summary>
        /// Opens the list browser.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="FileBrowserButtonClickedEventArgs"/> instance containing the event data.</param>
        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // A new browser is created for each click with SharePointObject.List and shown
                // with ShowDialog, so this handler waits until it closes.
                SharePointTitlesBrowser browser = new SharePointTitlesBrowser(this, SharePointObject.List);
                browser.Owner = this.ActionWindow;
                browser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                browser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                browser.ShowDialog();
            }
            catch (Exception err)
            {
                // Any failure in creating or showing the browser is reported in a message box
                // instead of propagating.
                MessageBox.Show(err.Message);
            }
            finally
            {
                // Handled is set whether or not the browser opened.
                args.Handled = true;
            }
        }

        private void btnWorkflow_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointTitlesBrowser browser = new SharePointTitlesBrowser(this, SharePointObject.Workflow);
                // The list title is passed only for ListItem workflows; for other types ListTitle
                // is left unset.
                if (this.cmbWorkflowType.SelectedIndex == (int)SharePointWorkflowType.ListItem)
                    browser.ListTitle = this.txtList.Text;
                browser.Owner = this.ActionWindow;
                browser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(workflowBrowser_sharePointBrowserCancel);
                browser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(workflowBrowser_sharePointBrowserHandler);
                browser.ShowDialog();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }
        /// <summary>
        /// Receives the title picked in the workflow browser and stores it as the workflow name.
        /// </summary>
        void workflowBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtWorkflowName.Text = documentPath;
        }

        void workflowBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }
    }
}
