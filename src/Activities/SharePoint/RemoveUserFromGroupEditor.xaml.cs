/*
 * Edits a RemoveUserFromGroupActivity, in which a user is found by a filter picked from a combo
 * box and a value typed in one text box. Validation checks the group ID, then the user box with an
 * error message chosen by the filter, then the session control. Changing saves the session
 * control, and changed loads it.
 */
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using static BelveNex.Plugins.SharePoint.UI.UIHelper<BelveNex.Resources.Plugins.SharePoint.R>;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(RemoveUserFromGroupActivity), AutowireBinder = true)]
    public partial class RemoveUserFromGroupEditor : ActivityPropertyPane
    {
        public RemoveUserFromGroupEditor()
            : base()
        {
            InitializeComponent();

            sessionCtrl.ActivePane = this;

            this.ActivityChanged += RemoveUserFromGroupEditor_ActivityChanged;
            this.ActivityChanging += RemoveUserFromGroupEditor_ActivityChanging;
            this.ActivityValidating += RemoveUserFromGroupEditor_ActivityValidating;
        }

        public RemoveUserFromGroupBinder Binder
        {
            get { return DataContext as RemoveUserFromGroupBinder; }
            set { DataContext = value; }
        }

        void RemoveUserFromGroupEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            if (!Validate(txtGroupId, !string.IsNullOrEmpty(txtGroupId.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingGroupId)) { return; };

            // The combo's SelectedIndex is cast straight to UserFilter, so the item order in the
            // combo must match the enum's values; an index with no named member, such as -1 when
            // nothing is selected, matches neither test below.
            var filter = (UserFilter)cmbFilter.SelectedIndex;

            // All three branches test the same emptiness of txtUser; only the message differs,
            // naming an ID, an email or a login name.
            if (filter == UserFilter.Id)
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text),
                    BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingUserId)) { return; };
            }
            else if (filter == UserFilter.Email)
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text),
                    BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingUserEmail)) { return; };
            }
            else
            {
                // Any filter other than Id or Email, including an unnamed value, is treated as a
                // login name.
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text),
                    BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingLoginName)) { return; };
            }

            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void RemoveUserFromGroupEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void RemoveUserFromGroupEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expListItem.IsExpanded = true;

        }

    }
}
