/*
 * Property pane for EndSessionActivity. Unlike the other panes, it has no session control and
 * holds only a session combo box. The constructor hooks three events: showing an activity opens
 * the General expander, the changing event does nothing, and validation passes when the combo box
 * has text.
 */
using BelveNex.Plugins;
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
    [ActivityPresentation(Presents = typeof(EndSessionActivity), AutowireBinder = true)]
    public partial class EndSessionEditor : ActivityPropertyPane
    {
        #region Constructor

        public EndSessionEditor()
        {
            // No ActivePane assignment follows, because this pane has no session control to give
            // it to.
            InitializeComponent();
            ActivityChanged += new ActivityChangedEventHandler(EndSessionEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(EndSessionEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(EndSessionEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public EndSessionBinder Binder
        {
            // Gives null when the DataContext is missing or of another type, since as is used.
            get { return DataContext as EndSessionBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods
        private void EndSessionEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false if the combo box check returns early.
            args.IsValid = false;

            // Only the combo box text is tested, not its selected item.
            if (!Validate(cmbSession,
                !string.IsNullOrEmpty(cmbSession.Text), 
                R.ErrorSharePointMissingSession))
                return;

            args.IsValid = true;
        }

        /// <summary>
        /// No save step runs here, unlike the panes that hold a session control.
        /// </summary>
        private void EndSessionEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
        }

        private void EndSessionEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Opens the General expander each time a new activity is shown.
            expGeneral.IsExpanded = true;
        }

        #endregion
    }
}
