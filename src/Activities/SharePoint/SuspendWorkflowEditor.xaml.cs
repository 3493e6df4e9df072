/*
 * Property pane for the suspend-workflow activity, editing a workflow instance ID and session
 * settings held in an embedded session control. Selecting an activity installs its binder as
 * DataContext, loads the session control and expands the workflow section. Before the activity
 * changes, the session control and then the binder save. Validation requires a non-empty instance
 * ID and then a valid session.
 */
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(SuspendWorkflowActivity))]
    public partial class SuspendWorkflowEditor : ActivityPropertyPane
    {
        public SuspendWorkflowEditor()
        {
            this.InitializeComponent();
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(SuspendWorkflowEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(SuspendWorkflowEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(SuspendWorkflowEditor_ActivityValidating);
        }

        public SuspendWorkflowBinder Binder
        {
            get
            {
                // Null when DataContext holds anything other than a SuspendWorkflowBinder.
                return this.DataContext as SuspendWorkflowBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }
        void SuspendWorkflowEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Preset to false so a missing instance ID or a failed session check leaves the
            // activity invalid.
            args.IsValid = false;
            if (!this.Validate(this.txtInstanceID, !string.IsNullOrEmpty(this.txtInstanceID.Text), R.ErrorSharePointMissingInstanceID)) return;
            if (!this.sessionCtrl.Validate())
            {
                // Expanding the session section reveals the settings that failed validation.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }
            args.IsValid = true;
        }
        void SuspendWorkflowEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }
        void SuspendWorkflowEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Set before Load so the new binder is the DataContext while the session control
            // loads.
            this.Binder = args.Binder as SuspendWorkflowBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }
    }
}
