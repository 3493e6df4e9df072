/*
 * Property pane for CreateSessionActivity that hands all of its field work to the embedded session
 * control. The constructor gives the control this pane and then hooks three pane events. When an
 * activity is shown, the control loads its values and the General expander opens. Before the
 * activity changes, the control saves them back. During validation, the control's own Validate
 * result becomes the pane's verdict.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(CreateSessionActivity), AutowireBinder = true)]
    public partial class CreateSessionEditor : ActivityPropertyPane
    {
        #region Constructor

        public CreateSessionEditor()
        {
            InitializeComponent();
            // The session control gets this pane before any handler below can call Load, Save or
            // Validate on it.
            sessionCtrl.ActivePane = this; 
            ActivityChanged += new ActivityChangedEventHandler(CreateSessionEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(CreateSessionEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(CreateSessionEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public CreateSessionBinder Binder
        {
            // Uses as rather than a cast, so this returns null when the DataContext is unset or
            // holds another type.
            get { return DataContext as CreateSessionBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods

        private void CreateSessionEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts false, so only a passing session check turns it true.
            args.IsValid = false;

            if (!sessionCtrl.Validate())
            {
                // A failed check opens the control's General expander so its contents are visible.
                sessionCtrl.expGeneral.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void CreateSessionEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Runs as the shown activity is about to change, so edits in the session fields are
            // saved while they still belong to it.
            sessionCtrl.Save();
        }

        private void CreateSessionEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            sessionCtrl.expGeneral.IsExpanded = true;
        }

        #endregion
    }
}
