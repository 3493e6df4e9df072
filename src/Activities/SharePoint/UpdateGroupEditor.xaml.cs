/*
 * Edits an UpdateGroupActivity, whose validation needs a group ID, at least one of title or
 * description, and then a valid session. The changing and changed handlers save and load the
 * shared session control, and the changed handler opens the list-item expander.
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
    [ActivityPresentationAttribute(Presents = typeof(UpdateGroupActivity), AutowireBinder = true)]
    public partial class UpdateGroupEditor : ActivityPropertyPane
    {
        public UpdateGroupEditor()
            : base()
        {
            InitializeComponent();

            sessionCtrl.ActivePane = this;

            this.ActivityChanged += UpdateGroupEditor_ActivityChanged;
            this.ActivityChanging += UpdateGroupEditor_ActivityChanging;
            this.ActivityValidating += UpdateGroupEditor_ActivityValidating;
        }

        public UpdateGroupBinder Binder
        {
            get { return DataContext as UpdateGroupBinder; }
            set { DataContext = value; }
        }

        void UpdateGroupEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts false so each early return below rejects the activity.
            args.IsValid = false;

            if (!Validate(txtGroupId, !string.IsNullOrEmpty(txtGroupId.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingGroupId)) { return; };

            // The title is required only when the description is empty: description "x" with no
            // title passes, but both empty fail with the missing-title message on txtTitle.
            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text),
                BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingGroupTitle)) { return; };
            }

            // Session checks run last, after both field checks, and on failure expand the session
            // section.
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void UpdateGroupEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        void UpdateGroupEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Reloads the session fields that the changing handler saved.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;

        }

    }
}
