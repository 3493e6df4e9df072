/*
 * Edits a DeleteRoleActivity through a role-name box and the shared session control. Validation
 * requires a role name and a valid session. The changing and changed handlers save and load the
 * session control, and the changed handler also opens the site expander.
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
    [ActivityPresentationAttribute(Presents = typeof(DeleteRoleActivity), AutowireBinder = true)]
    public partial class DeleteRoleEditor : ActivityPropertyPane
    {
        public DeleteRoleEditor()
            : base()
        {
            InitializeComponent();            
            // The session control is told which pane hosts it before the event handlers are
            // attached.
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += DeleteRoleEditor_ActivityChanged;
            this.ActivityChanging += DeleteRoleEditor_ActivityChanging;
            this.ActivityValidating += DeleteRoleEditor_ActivityValidating;
        }

        public DeleteRoleBinder Binder
        {
            get { return DataContext as DeleteRoleBinder; }
            set { DataContext = value; }
        }

        void DeleteRoleEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false on any early return; the role name and the session must both pass.
            args.IsValid = false;

            if (!Validate(txtRoleName, !string.IsNullOrEmpty(txtRoleName.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingRoleName)) { return; };

            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void DeleteRoleEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void DeleteRoleEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            // Opens the site section each time an activity is shown, so that section is in view.
            expSite.IsExpanded = true;
        }

    }
}
