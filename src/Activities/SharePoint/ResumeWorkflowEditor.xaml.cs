/*
 * Edits the settings of a ResumeWorkflowActivity in a property pane through three pane events that
 * the constructor hooks. When an activity is selected, ActivityChanged puts its binder in
 * DataContext, loads the session control and expands the workflow section. ActivityValidating
 * needs a non-empty instance ID and a valid session before it reports success. ActivityChanging
 * saves the session control and then has the binder write into the event's parameters.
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
    /// Interaction logic for ResumeWorkflowEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(ResumeWorkflowActivity))]
    public partial class ResumeWorkflowEditor :ActivityPropertyPane
    {
        public ResumeWorkflowEditor()
        {
            InitializeComponent();

            this.sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(ResumeWorkflowEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(ResumeWorkflowEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(ResumeWorkflowEditor_ActivityValidating);
        }

        /// <summary>
        /// DataContext is the only storage, so the getter returns null whenever DataContext holds
        /// anything other than a ResumeWorkflowBinder.
        /// </summary>
        public ResumeWorkflowBinder Binder
        {
            set { this.DataContext = value; }
            get { return this.DataContext as ResumeWorkflowBinder; }
        }

        void ResumeWorkflowEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid starts false, so each early return leaves the activity invalid and only
            // reaching the end marks it valid.
            args.IsValid = false;

            if (!Validate(this.txtInstanceID, !String.IsNullOrEmpty(this.txtInstanceID.Text), R.ErrorSharePointMissingInstanceID))
                return;

            if (!this.sessionCtrl.Validate())
            {
                // A failed session check expands the session section before validation returns,
                // showing the session settings.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void ResumeWorkflowEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }

        void ResumeWorkflowEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as ResumeWorkflowBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }
    }
}
