/*
 * A WPF property pane for the update-user-alert activity with no session control. Loading an
 * activity stores its binder in DataContext. Leaving it saves values through the binder.
 * Validation needs a site URL, then a user whose error message depends on the filter chosen in the
 * combo box, then an alert id.
 */
using System;

using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for UpdateUserAlertEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(UpdateUserAlertActivity))]
    public partial class UpdateUserAlertEditor : ActivityPropertyPane
    {
        public UpdateUserAlertEditor()
        {
            InitializeComponent();

            this.ActivityChanged += new ActivityChangedEventHandler(UpdateUserAlertEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(UpdateUserAlertEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(UpdateUserAlertEditor_ActivityValidating);
        }

        public new UpdateUserAlertBinder Binder
        {
            get
            {
                return this.DataContext as UpdateUserAlertBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void UpdateUserAlertEditor_ActivityValidating(Object sender, ActivityValidateEventArgs args)
        {
            // Invalid until every check below passes; each failed check returns immediately.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !String.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // The combo box position is read directly as the enum value, so the item order must
            // match the enum's member order.
            UserAlertFilter userFilter = (UserAlertFilter)cmbUserFilter.SelectedIndex;

            // Both branches test the same txtUser field; only the error text differs, naming a
            // login name or an e-mail address to match the filter.
            if (userFilter == UserAlertFilter.LoginName)
            {
                if (!Validate(txtUser, !String.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingLoginName))
                    return;
            }
            else
            {
                if (!Validate(txtUser, !String.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingUserEmail))
                    return;
            }

            if (!Validate(txtUser, !String.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            if (!Validate(txtID, !String.IsNullOrEmpty(txtID.Text), R.ErrorSharePointMissingAlertID))
                return;

            args.IsValid = true;
        }

        private void UpdateUserAlertEditor_ActivityChanging(Object sender, ActivityChangingEventArgs args)
        {
            // Relies on Binder having been set from the ActivityChanged arguments.
            Binder.Save(args.Parameters, this);
        }

        private void UpdateUserAlertEditor_ActivityChanged(Object sender, ActivityChangedEventArgs args)
        {
            // The 'as' cast gives null for any binder that is not an UpdateUserAlertBinder.
            Binder = args.Binder as UpdateUserAlertBinder;

            expWorkflow.IsExpanded = true;
        }
    }
}
