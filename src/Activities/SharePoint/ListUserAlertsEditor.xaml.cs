/*
 * Supplies the property pane for the list-user-alerts activity. The binder from ActivityChanged
 * becomes the data context, ActivityChanging has it save through the pane, and ActivityValidating
 * checks the site URL, the user box and the result dataset in that order, stopping at the first
 * one that is empty.
 */
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(ListUserAlertsActivity))]
    public partial class ListUserAlertsEditor : ActivityPropertyPane
    {
        public ListUserAlertsEditor()
        {
            InitializeComponent();

            ActivityChanged += ListUserAlertsEditor_ActivityChanged;
            ActivityChanging += ListUserAlertsEditor_ActivityChanging;
            ActivityValidating += ListUserAlertsEditor_ActivityValidating;
        }

        public new ListUserAlertsBinder Binder
        {
            get { return DataContext as ListUserAlertsBinder; }
            set { DataContext = value; }
        }

        private void ListUserAlertsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Each failed check returns with this false, so the activity is accepted only when the
            // end is reached.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !string.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            UserAlertFilter userAlert = (UserAlertFilter)cmbUserFilter.SelectedIndex;
            // The user box must be filled either way; the combo choice only changes which message
            // is shown.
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
            
            
            // Names where the listed alerts go; it is checked only after all the user checks pass.
            if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
                return;
             
            args.IsValid = true;
        }

        private void ListUserAlertsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves through the binder that ActivityChanged installed; an unset or differently
            // typed binder makes Binder null here.
            Binder.Save(args.Parameters, this);
        }

        private void ListUserAlertsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as ListUserAlertsBinder;
            expWorkflow.IsExpanded = true;
        }
    }
}
