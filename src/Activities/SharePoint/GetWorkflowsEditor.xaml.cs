/*
 * Edits a get-workflows activity in which cmbWorkflowType decides whether a list is required.
 * ActivityChanged takes the activity's binder as DataContext, loads the session control and opens
 * the workflow expander. ActivityChanging saves the session control and then the binder's values
 * into the activity parameters. ActivityValidating checks the list when needed, then the result
 * dataset, then the session options. btnGo_Click lets the user pick the list in a modal browser
 * that writes into txtList.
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
    [ActivityPresentationAttribute(Presents = typeof(GetWorkflowsActivity))]
    public partial class GetWorkflowsEditor : Plugins.UI.WPF.ActivityPropertyPane
    {
        public GetWorkflowsEditor()
        {
            InitializeComponent();

            // Set before the event subscriptions so the session control has its pane by the first
            // Load or Save.
            this.sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(GetWorkflowsEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(GetWorkflowsEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(GetWorkflowsEditor_ActivityValidating);
        }

        public GetWorkflowsBinder Binder
        {
            // Yields null if DataContext holds anything other than a GetWorkflowsBinder.
            get { return this.DataContext as GetWorkflowsBinder; }
            set { this.DataContext = value; }
        }

        void GetWorkflowsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Invalid until every check below has passed.
            args.IsValid = false;

            // Only index 1 needs a list; index 0, no selection (-1) and any other index go
            // straight on to the dataset check.
            switch (this.cmbWorkflowType.SelectedIndex)
            {
                case 1: //Associations from List
                    if (!Validate(this.txtList, !string.IsNullOrEmpty(this.txtList.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingList)) return;
                    break;

                case 0: //All Associations from Server
                default:
                    break;
            }
            // The dataset name is required whatever workflow type is chosen.
            if (!Validate(this.txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingDataset)) return;

            //Validate generic session options
            if (!this.sessionCtrl.Validate())
            {
                // Shows the session section so the failing session settings are visible.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void GetWorkflowsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            // Binder is set in ActivityChanged, so that handler must have run first with a
            // GetWorkflowsBinder; otherwise Binder is null here.
            Binder.Save(args.Parameters, this);
        }

        void GetWorkflowsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Assigned before sessionCtrl.Load, and it becomes the DataContext that the XAML
            // bindings use.
            Binder = args.Binder as GetWorkflowsBinder;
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
                // The modal list browser blocks here; its handlers fill txtList with the selection
                // or close the window on cancel.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.List);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // This message box comes from Windows Forms, not WPF; it reports any error raised
                // while opening the browser.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true; //Required for correct behaviour
            }
        }
    }
}
