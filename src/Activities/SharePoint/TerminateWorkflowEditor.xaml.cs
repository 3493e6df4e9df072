/*
 * Edits a TerminateWorkflowActivity in a property pane through three event handlers hooked in the
 * constructor. Selecting an activity puts its binder in DataContext, loads the session control and
 * expands the workflow section. Validation needs a non-empty instance ID and a valid session.
 * Committing saves the session control and then the binder into the event's parameters.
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
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for TerminateWorkflowEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(TerminateWorkflowActivity))]
    public partial class TerminateWorkflowEditor : ActivityPropertyPane
    {
        public TerminateWorkflowEditor()
        {
            InitializeComponent();

            this.sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(TerminateWorkflowEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(TerminateWorkflowEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(TerminateWorkflowEditor_ActivityValidating);
        }

        /// <summary>
        /// Backed only by DataContext, so the getter gives null when DataContext is not a
        /// TerminateWorkflowBinder.
        /// </summary>
        public TerminateWorkflowBinder Binder
        {
            set { this.DataContext = value; }
            get { return this.DataContext as TerminateWorkflowBinder; }
        }

        void TerminateWorkflowEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless both checks pass, so each early return rejects the activity.
            args.IsValid = false;

            if (!Validate(this.txtInstanceID, !String.IsNullOrEmpty(this.txtInstanceID.Text), R.ErrorSharePointMissingInstanceID))
                return;

            if (!this.sessionCtrl.Validate())
            {
                // Expands the session section so the session settings are visible when the session
                // check fails.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void TerminateWorkflowEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }

        void TerminateWorkflowEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The binder goes into DataContext before the session control loads.
            this.Binder = args.Binder as TerminateWorkflowBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }
    }
}
