/*
 * Edits a CreateRoleActivity through a role-name text box, a permission check-box combo and the
 * shared session control. When the activity changes, the permission choices are loaded from the
 * binder's PermissionType and Permission. They are written back to Binder.Permission when the
 * activity is changing. Validation needs a role name and a valid session.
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
    [ActivityPresentationAttribute(Presents = typeof(CreateRoleActivity), AutowireBinder = true)]
    public partial class CreateRoleEditor : ActivityPropertyPane
    {
        public CreateRoleEditor()
            : base()
        {
            InitializeComponent();

            ChkCmbBoxControl.ParentPropertyPane = this;
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += CreateRoleEditor_ActivityChanged;
            this.ActivityChanging += CreateRoleEditor_ActivityChanging;
            this.ActivityValidating += CreateRoleEditor_ActivityValidating;
        }

        /// <summary>
        /// Returns null when DataContext is not a CreateRoleBinder; the permission handlers below
        /// need it set.
        /// </summary>
        public CreateRoleBinder Binder
        {
            get { return DataContext as CreateRoleBinder; }
            set { DataContext = value; }
        }

        void CreateRoleEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts false so any early return leaves the activity invalid.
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

        void CreateRoleEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Permission is copied from the control into the binder before the session is saved,
            // so the binder holds the selection the user made.
            Binder.Permission = ChkCmbBoxControl.Save();

            sessionCtrl.Save();
        }

        void CreateRoleEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            ChkCmbBoxControl.Load(Binder.PermissionType, Binder.Permission);

            sessionCtrl.Load();
            expSite.IsExpanded = true;

        }

    }
}
