/*
 * Edits an update-view activity in a WPF property pane. When ActivityChanged fires, the event's
 * binder becomes the data context, the session control reloads and the site section opens. On
 * ActivityChanging the session is saved first, then the binder writes its values into the event's
 * parameters. Validation needs a non-empty list name, a non-empty view name and a valid session,
 * checked in that order.
 */
#region

using System.Windows;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

#endregion

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(UpdateViewActivity))]
    public partial class UpdateViewEditor
    {
        public UpdateViewEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += UpdateViewEditor_ActivityChanged;
            ActivityChanging += UpdateViewEditor_ActivityChanging;
            ActivityValidating += UpdateViewEditor_ActivityValidating;
        }

        /// <summary>
        /// Typed view of DataContext; 'as' makes it null when the context holds any other type.
        /// </summary>
        public UpdateViewBinder Binder
        {
            get { return DataContext as UpdateViewBinder; }
            set { DataContext = value; }
        }

        private void UpdateViewEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid, so every early return rejects the activity; only the final else
            // accepts it.
            args.IsValid = false;

            if (!Validate(txtList, !string.IsNullOrEmpty(txtList.Text), R.ErrorSharePointMissingList))
                return;

            if (!Validate(txtView, !string.IsNullOrEmpty(txtView.Text), R.ErrorSharePointMissingView))
                return;

            if (!(sessionCtrl.Validate()))
            {
                // Opens the session expander so its failing fields are on screen.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void UpdateViewEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
            
            Binder.Save(args.Parameters, this);
        }

        private void UpdateViewEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // A binder of another type leaves Binder null here.
            Binder = args.Binder as UpdateViewBinder;

            sessionCtrl.Load();

            // Opened only after the binder and session are loaded.
            expSite.IsExpanded = true;
        }
    }
}
