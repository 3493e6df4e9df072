/*
 * Supplies the property pane for DeleteSiteActivity, whose only own field is the site URL. The
 * constructor links the pane to the session control and subscribes three handlers: saving on
 * ActivityChanging, reloading and opening the site expander on ActivityChanged, and validation on
 * ActivityValidating.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SharePoint.R;


namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for DeleteSiteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof (DeleteSiteActivity), AutowireBinder = true)]
    public partial class DeleteSiteEditor : ActivityPropertyPane
    {
        public DeleteSiteEditor()
        {
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += DeleteSiteEditor_ActivityChanged;
            ActivityChanging += DeleteSiteEditor_ActivityChanging;
            ActivityValidating += DeleteSiteEditor_ActivityValidating;
        }

        //Strongly typed data context
        public DeleteSiteBinder Binder
        {
            // The as cast yields null when DataContext holds anything other than a
            // DeleteSiteBinder, so callers get null rather than an exception.
            get { return DataContext as DeleteSiteBinder; }
            set { DataContext = value; }
        }
        #region Validation

        /// <summary>
        /// IsValid stays false unless the site URL is non-empty and the session control validates;
        /// an empty URL returns before the session is checked at all.
        /// </summary>
        private void DeleteSiteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            if (!Validate(txtSiteUrl, !string.IsNullOrEmpty(txtSiteUrl.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            //Evaluate session control validate
            if (!sessionCtrl.Validate())
            {
                // Expanding the session section reveals the settings that failed.
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void DeleteSiteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void DeleteSiteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expSite.IsExpanded = true;
        }

        #endregion
    }
}
