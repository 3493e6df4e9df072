/*
 * Supplies the property pane for the delete-user-alert activity, binding it to the activity's
 * binder and checking its fields. ActivityChanged sets the binder as data context,
 * ActivityChanging has it save through the pane into the event parameters, and ActivityValidating
 * accepts the activity only when every check passes in turn.
 */
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(DeleteUserAlertActivity))]
    public partial class DeleteUserAlertEditor : ActivityPropertyPane
    {
        public DeleteUserAlertEditor()
        {
            InitializeComponent();

            ActivityChanged += DeleteUserAlertEditor_ActivityChanged;
            ActivityChanging += DeleteUserAlertEditor_ActivityChanging;
            ActivityValidating += DeleteUserAlertEditor_ActivityValidating;
        }

        public new DeleteUserAlertBinder Binder
        {
            get { return DataContext as DeleteUserAlertBinder; }
            set { DataContext = value; }
        }

        private void DeleteUserAlertEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false if any check below fails and returns early.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !string.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // An index of -1, meaning no selection, falls to the email branch.
            UserAlertFilter userAlert = (UserAlertFilter)cmbUserFilter.SelectedIndex;
            if (userAlert == UserAlertFilter.LoginName)
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingLoginName))
                    return;
            }
            else
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingUserEmail))
                    return;
            }

            if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingSiteUrl))
                return;
            
            // The alert ID only has to be non-empty here; its format is not checked.
            if (!Validate(txtID, !string.IsNullOrEmpty(txtID.Text), R.ErrorSharePointMissingAlertID))
                return;
             
            args.IsValid = true;
        }

        private void DeleteUserAlertEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Needs a DeleteUserAlertBinder already set by ActivityChanged, because the as cast in
            // Binder gives null otherwise.
            Binder.Save(args.Parameters, this);
        }

        private void DeleteUserAlertEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The workflow expander is opened again each time a new activity is loaded.
            Binder = args.Binder as DeleteUserAlertBinder;
            expWorkflow.IsExpanded = true;
        }
    }

}
