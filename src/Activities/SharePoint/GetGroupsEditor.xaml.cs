/*
 * Supplies the property pane for GetGroupsActivity, where the user names a result dataset and
 * fills in the shared session control. Session values are saved on ActivityChanging and reloaded
 * on ActivityChanged, which also opens the list item expander. ActivityValidating checks the
 * dataset and then the session.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for GetGroupsEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(GetGroupsActivity), AutowireBinder = true)]
    public partial class GetGroupsEditor : ActivityPropertyPane
    {
        public GetGroupsEditor()
        {
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += GetGroupsEditor_ActivityChanged;
            ActivityChanging += GetGroupsEditor_ActivityChanging;
            ActivityValidating += GetGroupsEditor_ActivityValidating;
        }

        //Strongly typed data context
        public GetGroupsBinder Binder
        {
            // Returns null through the as cast when DataContext is not a GetGroupsBinder; the
            // setter replaces the whole data context.
            get { return DataContext as GetGroupsBinder; }
            set { DataContext = value; }
        }

        #region Validation

        /// <summary>
        /// Begins invalid. An empty dataset name returns before the session check, and IsValid is
        /// set to true only when both checks pass.
        /// </summary>
        private void GetGroupsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
                return;

            //Evaluate session control validate
            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void GetGroupsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void GetGroupsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            // The expander is opened on every activity change, whatever its previous state.
            expListItem.IsExpanded = true;
        }

        #endregion
    }
}
