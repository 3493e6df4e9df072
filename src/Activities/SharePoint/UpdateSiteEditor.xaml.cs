/*
 * Supplies the property pane for UpdateSiteActivity, requiring a site URL and, unless a
 * description is given, a title. Session values are saved on ActivityChanging and reloaded on
 * ActivityChanged, which also opens the site expander. ActivityValidating checks the pane's fields
 * before the session.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for UpdateSiteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(UpdateSiteActivity), AutowireBinder = true)]
    public partial class UpdateSiteEditor : ActivityPropertyPane
    {
        public UpdateSiteEditor()
        {
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += UpdateSiteEditor_ActivityChanged;
            ActivityChanging += UpdateSiteEditor_ActivityChanging;
            ActivityValidating += UpdateSiteEditor_ActivityValidating;
        }

        //Strongly typed data context
        public UpdateSiteBinder Binder
        {
            get { return DataContext as UpdateSiteBinder; }
            set { DataContext = value; }
        }

        #region Validation

        private void UpdateSiteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            // The URL is always required, and an empty one returns before the title rule or the
            // session is looked at.
            if (!Validate(txtSiteUrl, !string.IsNullOrEmpty(txtSiteUrl.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // A title is required only when the description is empty. Description "x" with an
            // empty title passes on to the session check, while both empty fails on the title.
            if(string.IsNullOrEmpty(txtDescription.Text))
            {
                if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text), R.ErrorSharePointMissingSiteTitle))
                    return;
            }

            //Evaluate session control validate
            if (!sessionCtrl.Validate())
            {
                // Opens the session section so the settings that failed are visible.
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            // Reached only after the URL, the title rule and the session all pass.
            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void UpdateSiteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void UpdateSiteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            sessionCtrl.Load();
            expSite.IsExpanded = true;
        }

        #endregion
    }
}
