/*
 * Property pane for the get-views activity, editing a list name, a result dataset name and session
 * settings held in an embedded session control. Selecting an activity installs its binder as
 * DataContext and loads the session control. Before the activity changes, the session control
 * saves first, then the binder writes into the event's parameters. Validation checks the list box,
 * the dataset box and the session in that order, and stops at the first failure.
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
    [ActivityPresentation(Presents = typeof(GetViewsActivity))]
    public partial class GetViewsEditor : ActivityPropertyPane
    {
        public GetViewsEditor()
        {
            this.InitializeComponent();
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(GetViewsEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(GetViewsEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(GetViewsEditor_ActivityValidating);
        }

        public GetViewsBinder Binder
        {
            get
            {
                // Returns null if DataContext is not a GetViewsBinder.
                return this.DataContext as GetViewsBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }
        void GetViewsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless every check below passes.
            args.IsValid = false;
            if (!this.Validate(this.txtList, !string.IsNullOrEmpty(this.txtList.Text), R.ErrorSharePointMissingList)) return;
            if (!this.Validate(this.txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text), R.ErrorSharePointMissingDataset)) return;
            if (!this.sessionCtrl.Validate())
            {
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }
            args.IsValid = true;
        }
        void GetViewsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The session control saves before the binder writes args.Parameters.
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }
        void GetViewsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as GetViewsBinder;
            this.sessionCtrl.Load();
            // The workflow section opens each time an activity is loaded.
            this.expWorkflow.IsExpanded = true;
        }
    }
}
