/*
 * Property pane for the delete-view activity, editing a list name, a view name and session
 * settings held in an embedded session control. When an activity is selected, its binder becomes
 * the DataContext and the session control loads. Before the activity changes, both the session
 * control and the binder save. Validation checks the list box, then the view box, then the
 * session, and stops at the first failure.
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
    [ActivityPresentation(Presents = typeof(DeleteViewActivity))]
    public partial class DeleteViewEditor : ActivityPropertyPane
    {
        public DeleteViewEditor()
        {
            this.InitializeComponent();
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(DeleteViewEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(DeleteViewEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(DeleteViewEditor_ActivityValidating);
        }

        public DeleteViewBinder Binder
        {
            get
            {
                // The "as" cast yields null when DataContext holds anything other than a
                // DeleteViewBinder.
                return this.DataContext as DeleteViewBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }
        void DeleteViewEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Preset to invalid so every early return below rejects the activity.
            args.IsValid = false;
            if (!this.Validate(this.txtList, !string.IsNullOrEmpty(this.txtList.Text), R.ErrorSharePointMissingList)) return;
            if (!this.Validate(this.txtView, !string.IsNullOrEmpty(this.txtView.Text), R.ErrorSharePointMissingView)) return;
            if (!this.sessionCtrl.Validate())
            {
                // Expands the session section so the session settings that failed are visible.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }
            args.IsValid = true;
        }
        void DeleteViewEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            this.Binder.Save(args.Parameters, this);
        }
        void DeleteViewEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Binder is set before Load, so the DataContext is in place when the session control
            // loads.
            this.Binder = args.Binder as DeleteViewBinder;
            this.sessionCtrl.Load();
            this.expWorkflow.IsExpanded = true;
        }
    }
}
