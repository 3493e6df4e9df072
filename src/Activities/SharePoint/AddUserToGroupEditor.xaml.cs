/*
 * Edits the properties of an AddUserToGroupActivity in a property pane whose DataContext is the
 * binder. The constructor hooks three activity events. Validating checks the group ID, title and
 * login name fields in that order, then the shared session control. Changing saves the session
 * control, and changed reloads it and opens the list-item expander. The session control has
 * ActivePane set before any of these handlers are attached.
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
    [ActivityPresentationAttribute(Presents = typeof(AddUserToGroupActivity), AutowireBinder = true)]
    public partial class AddUserToGroupEditor : ActivityPropertyPane
    {
        public AddUserToGroupEditor()
            : base()
        {
            InitializeComponent();

            sessionCtrl.ActivePane = this;

            this.ActivityChanged += AddUserToGroupEditor_ActivityChanged;
            this.ActivityChanging += AddUserToGroupEditor_ActivityChanging;
            this.ActivityValidating += AddUserToGroupEditor_ActivityValidating;
        }

        public AddUserToGroupBinder Binder
        {
            get { return DataContext as AddUserToGroupBinder; }
            set { DataContext = value; }
        }

        void AddUserToGroupEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts false so that every early return below reports the activity as invalid; only
            // reaching the end marks it valid.
            args.IsValid = false;

            if (!Validate(txtGroupId, !string.IsNullOrEmpty(txtGroupId.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingGroupId)) { return; };

            if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text),
                 BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingUserTitle)) { return; };

            if (!Validate(txtLoginName, !string.IsNullOrEmpty(txtLoginName.Text),
               BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingLoginName)) { return; };

            // Session settings are checked after the field checks, so a missing field is reported
            // first; on failure the session expander is opened so the problem is in view.
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void AddUserToGroupEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void AddUserToGroupEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expListItem.IsExpanded = true;

        }

    }
}
