/*
 * Supplies the property pane for GetUsersActivity, requiring a group id and a result dataset
 * alongside the shared session control. The constructor links the pane to the session control and
 * subscribes three handlers: saving on ActivityChanging, reloading and opening the list item
 * expander on ActivityChanged, and validation on ActivityValidating.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for GetUsersEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(GetUsersActivity), AutowireBinder = true)]
    public partial class GetUsersEditor : ActivityPropertyPane
    {
        public GetUsersEditor()
        {
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += GetUsersEditor_ActivityChanged;
            ActivityChanging += GetUsersEditor_ActivityChanging;
            ActivityValidating += GetUsersEditor_ActivityValidating;
        }

        //Strongly typed data context
        public GetUsersBinder Binder
        {
            get { return DataContext as GetUsersBinder; }
            set { DataContext = value; }
        }

        #region Validation

        /// <summary>
        /// Checks run in the order group id, dataset, then session, and the first failure returns
        /// with IsValid false. With an empty group id, the dataset is not checked yet.
        /// </summary>
        private void GetUsersEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            // The group id is only tested for being non-empty; this handler does not check its
            // format.
            if (!Validate(txtGroupId, !string.IsNullOrEmpty(txtGroupId.Text), R.ErrorSharePointMissingGroupId))
                return;

            if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
                return;

            //Evaluate session control validate
            if (!sessionCtrl.Validate())
            {
                // Expands the session section so its failing settings come into view.
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void GetUsersEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void GetUsersEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        #endregion
    }
}
