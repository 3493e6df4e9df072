/*
 * Edits a DeleteGroupActivity, which needs only a group ID besides the session settings.
 * Validation checks the group ID and then the session control. The changing event saves session
 * settings, and the changed event loads them and opens the list-item expander.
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
    [ActivityPresentationAttribute(Presents = typeof(DeleteGroupActivity), AutowireBinder = true)]
    public partial class DeleteGroupEditor : ActivityPropertyPane
    {
        public DeleteGroupEditor()
            : base()
        {
            InitializeComponent();

            sessionCtrl.ActivePane = this;

            this.ActivityChanged += DeleteGroupEditor_ActivityChanged;
            this.ActivityChanging += DeleteGroupEditor_ActivityChanging;
            this.ActivityValidating += DeleteGroupEditor_ActivityValidating;
        }

        public DeleteGroupBinder Binder
        {
            get { return DataContext as DeleteGroupBinder; }
            set { DataContext = value; }
        }

        void DeleteGroupEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Set false first; only passing both checks reaches the line that sets it true.
            args.IsValid = false;

            if (!Validate(txtGroupId, !string.IsNullOrEmpty(txtGroupId.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingGroupId)) { return; };

            // Checked after the group ID, so an empty ID is reported first; a failing session
            // opens its expander for the user.
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void DeleteGroupEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void DeleteGroupEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads the session fields for the activity now shown, mirroring the Save in the
            // changing handler.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }
    }
}
