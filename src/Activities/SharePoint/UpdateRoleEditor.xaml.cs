/*
 * Backs the property pane for the update-role activity, where a permission check-combo control is
 * handled alongside the session control. Validation requires a role name and requires a new name
 * only when neither an order nor a permission is given, then checks the session control. Changing
 * copies the combo's permissions into the binder and saves the session; changed loads both back
 * and opens the site section.
 */
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for UpdateRoleEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(UpdateRoleActivity), AutowireBinder = true)]
    public partial class UpdateRoleEditor : ActivityPropertyPane
    {
        public UpdateRoleEditor()
        {
            InitializeComponent();

            // inject parent
            this.ChkCmbBoxControl.ParentPropertyPane = this;
            // Both child controls get this pane before the event handlers are hooked, so they are
            // in place when any handler calls them.
            this.sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(this.UpdateRoleEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.UpdateRoleEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.UpdateRoleEditor_ActivityValidating);
        }

        public UpdateRoleBinder Binder
        {
            get
            {
                return this.DataContext as UpdateRoleBinder;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #region Aml Bindings
        private void UpdateRoleEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Each early return below leaves this false.
            args.IsValid = false;

            if (!base.Validate(this.txtRoleName, !string.IsNullOrEmpty(this.txtRoleName.Text), R.ErrorSharePointMissingRoleName))
                return;

            // New name is required only when neither an order nor a permission set is given, since
            // either of those alone already describes a change. The combo's choice is copied first,
            // so the check sees the permissions as they are now.
            this.Binder.Permission = this.ChkCmbBoxControl.Save();
            if (string.IsNullOrEmpty(this.txtOrder.Text) && string.IsNullOrEmpty(this.Binder.Permission))
            {
                if (!base.Validate(this.txtNewName, !string.IsNullOrEmpty(this.txtNewName.Text), R.ErrorSharePointMissingNewName))
                    return;
            }

            if(!this.sessionCtrl.Validate())
            {
                // Opens the session expander so the fields that failed are visible.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        private void UpdateRoleEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Writes the combo's choice into the binder as a permission string so it is kept when
            // the activity changes.
            this.Binder.Permission = this.ChkCmbBoxControl.Save();
            this.sessionCtrl.Save();
        }

        private void UpdateRoleEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The combo is rebuilt from the binder's permission type and saved permission string,
            // reversing the Save done in ActivityChanging.
            this.ChkCmbBoxControl.Load(this.Binder.PermissionType, this.Binder.Permission);
            this.sessionCtrl.Load();

            this.expSite.IsExpanded = true;
        }
        #endregion
    }
}
