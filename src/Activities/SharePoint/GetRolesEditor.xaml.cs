/*
 * Property pane for GetRolesActivity that needs only a result dataset name besides the session
 * settings in its embedded session control. Showing an activity loads the session control and
 * opens the Site expander, and the changing event saves the control. Validation requires dataset
 * text and then a passing session check. There is no browse dialog on this pane.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(GetRolesActivity), AutowireBinder = true)]
    public partial class GetRolesEditor : ActivityPropertyPane
    {
        #region Constructor

        /// <summary>
        /// Pane for GetRolesActivity; the wiring below links its handlers to this pane's events.
        /// </summary>
        public GetRolesEditor()
        {
            InitializeComponent();
            // The session control gets this pane before the handlers below ever call into it.
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(GetRolesEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(GetRolesEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(GetRolesEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public GetRolesBinder Binder
        {
            // Null is returned if the DataContext holds another type, because of the as cast.
            get { return DataContext as GetRolesBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods

        private void GetRolesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Left false unless both the dataset and session checks pass.
            args.IsValid = false;

            // An empty dataset name ends validation here, before the session is checked.
            if (!Validate(txtResultDataset, 
                !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
                return;

            if (!sessionCtrl.Validate())
            {
                // A failed session check opens the control's Session expander.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void GetRolesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves session edits for the activity being left.
            sessionCtrl.Save();
        }

        private void GetRolesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads the session values, then opens the Site expander each time an activity is
            // shown.
            sessionCtrl.Load();
            expSite.IsExpanded = true;
        }

        #endregion
        
    }
}
