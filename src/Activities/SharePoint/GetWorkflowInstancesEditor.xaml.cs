/*
 * Edits a get-workflow-instances activity whose required fields depend on the scope chosen in
 * cmbWorkflowScope. ActivityChanged stores the incoming binder as DataContext, loads the session
 * control and opens the workflow expander; ActivityChanging saves the session control and then has
 * the binder save into the activity parameters. ActivityValidating checks the scope-specific
 * fields, then the result dataset, then the session options, and stops at the first failure.
 * btnGo_Click opens a modal list browser that fills txtList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.SharePoint.Actions;
using AmlParam = BelveNex.Plugins.AmlParam;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(GetWorkflowInstancesActivity))]
    public partial class GetWorkflowInstancesEditor : Plugins.UI.WPF.ActivityPropertyPane
    {
        public GetWorkflowInstancesEditor()
        {
            InitializeComponent();

            // The session control is given this pane before any activity event can reach it.
            this.sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(GetWorkflowInstancesEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(GetWorkflowInstancesEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(GetWorkflowInstancesEditor_ActivityValidating);
        }

        public GetWorkflowInstancesBinder Binder
        {
            // Null unless DataContext holds a GetWorkflowInstancesBinder.
            get { return this.DataContext as GetWorkflowInstancesBinder; }
            set { this.DataContext = value; }
        }

        void GetWorkflowInstancesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Only the final line sets this to true, so each early return leaves the activity
            // invalid.
            args.IsValid = false;

            // Index 1 needs a list and an item id, index 2 needs a workflow id, and index 0, no
            // selection (-1) or any other index needs nothing extra. For example, with index 2 and
            // an empty txtWorkflowID the method returns before the dataset check.
            switch (this.cmbWorkflowScope.SelectedIndex)
            {
                case 1: //All Workflows of one List
                    if (!Validate(this.txtList, !string.IsNullOrEmpty(this.txtList.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingList)) return;

                    if (!Validate(this.txtItemID, !string.IsNullOrEmpty(this.txtItemID.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingListItemId)) return;
                    break;
                case 2: //One workflow instanz of one list item
                    if (!Validate(this.txtWorkflowID, !string.IsNullOrEmpty(this.txtWorkflowID.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingWorkflowID)) return;
                    break;
                case 0: //All from Server - no extra properties
                default:
                    break;
            }
            // Required for every scope, after the scope-specific fields.
            if (!Validate(this.txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingDataset)) return;

            //Validate generic session options
            if (!this.sessionCtrl.Validate())
            {
                // Opens the session expander so the user sees why validation failed.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void GetWorkflowInstancesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            // Depends on ActivityChanged having run first: Binder comes from DataContext, which is
            // set there, and is null if the activity's binder was of another type.
            Binder.Save(args.Parameters, this);
        }

        void GetWorkflowInstancesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The binder is set before sessionCtrl.Load, and the cast yields null when args.Binder
            // is not a GetWorkflowInstancesBinder.
            Binder = args.Binder as GetWorkflowInstancesBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }

        void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtList.Text = documentPath;
        }

        void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // ShowDialog blocks until the list browser closes; the handlers above copy the
                // selected path into txtList or close the window on cancel.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures while opening the browser are shown in a message box and go no further.
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true; //Required for correct behaviour
            }
        }
    }
}
