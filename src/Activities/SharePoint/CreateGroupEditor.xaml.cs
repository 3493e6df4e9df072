/*
 * Supplies the property pane for CreateGroupActivity, pairing a title and role type field with a
 * shared session control. The constructor hands the pane to the session control and subscribes
 * three handlers: ActivityChanging saves the session control, ActivityChanged reloads it and opens
 * the list item expander, and ActivityValidating checks the pane's fields before the session.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for CreateGroupEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(CreateGroupActivity), AutowireBinder = true)]
    public partial class CreateGroupEditor : ActivityPropertyPane
    {
        public CreateGroupEditor()
        {
            // InitializeComponent must run first, because sessionCtrl and the other named controls
            // are created by it.
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += CreateGroupEditor_ActivityChanged;
            ActivityChanging += CreateGroupEditor_ActivityChanging;
            ActivityValidating += CreateGroupEditor_ActivityValidating;
        }

        //Strongly typed data context
        public CreateGroupBinder Binder
        {
            get { return DataContext as CreateGroupBinder; }
            set { DataContext = value; }
        }

        #region Validation

        /// <summary>
        /// Starts from invalid and sets IsValid to true only after every check passes; each failing
        /// check returns early, so later checks are skipped until earlier ones pass.
        /// </summary>
        private void CreateGroupEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text), R.ErrorSharePointMissingGroupTitle))
                return;

            if(!Validate(txtRoleType, !string.IsNullOrEmpty(txtRoleType.Text), R.ErrorSharePointMissingRoleType))
                return;
            //Evaluate session control validate
            if (!sessionCtrl.Validate())
            {
                // Opens the session expander so the failing session fields are visible to the
                // user.
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void CreateGroupEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void CreateGroupEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        #endregion
    }
}
