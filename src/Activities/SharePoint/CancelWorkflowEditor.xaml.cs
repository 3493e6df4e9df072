/*
 * A WPF property pane for the cancel-workflow activity. It combines an embedded session control
 * with a single workflow instance id field. Loading an activity stores its binder and reloads
 * session settings. Leaving it saves the session first and then the binder's parameters.
 * Validation needs a non-empty instance id and a valid session.
 */
using System;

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
    /// Interaction logic for CancelWorkflowEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(CancelWorkflowActivity))]
    public partial class CancelWorkflowEditor : ActivityPropertyPane
    {
        public CancelWorkflowEditor()
        {
            InitializeComponent();
            // Set after InitializeComponent, which is where the XAML-declared sessionCtrl is
            // created.
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(CancelWorkflowEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(CancelWorkflowEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(CancelWorkflowEditor_ActivityValidating);
        }

        public new CancelWorkflowBinder Binder
        {
            get
            {
                return this.DataContext as CancelWorkflowBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void CancelWorkflowEditor_ActivityValidating(Object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless both the instance id check and the session check pass.
            args.IsValid = false;

            if (!Validate(txtInstanceID, !String.IsNullOrEmpty(txtInstanceID.Text), R.ErrorSharePointMissingInstanceID))
                return;

            if (!sessionCtrl.Validate())
            {
                // Opens the session section so the user can see which setting failed.
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        private void CancelWorkflowEditor_ActivityChanging(Object sender, ActivityChangingEventArgs args)
        {
            // The session is saved before the binder writes parameters.
            sessionCtrl.Save();

            Binder.Save(args.Parameters, this);
        }

        private void CancelWorkflowEditor_ActivityChanged(Object sender, ActivityChangedEventArgs args)
        {
            // Set before sessionCtrl.Load.
            Binder = args.Binder as CancelWorkflowBinder;

            sessionCtrl.Load();

            expWorkflow.IsExpanded = true;
        }
    }
}
