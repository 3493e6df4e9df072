/*
 * Supplies the property pane for the restore-site activity. ActivityChanged sets its binder as
 * data context, ActivityChanging has the binder save through the pane, and ActivityValidating
 * requires a site URL, a restore URL and a backup file, in that order.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(RestoreSiteActivity))]
    public partial class RestoreSiteEditor : ActivityPropertyPane
    {
        public RestoreSiteEditor()
        {
            InitializeComponent();

            ActivityChanged += RestoreSiteEditor_ActivityChanged;
            ActivityChanging += RestoreSiteEditor_ActivityChanging;
            ActivityValidating += RestoreSiteEditor_ActivityValidating;
        }

        public new RestoreSiteBinder Binder
        {
            get { return DataContext as RestoreSiteBinder; }
            set { DataContext = value; }
        }

        private void RestoreSiteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless all three fields are filled.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !string.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // Only emptiness is checked; neither URL is parsed here.
            if (!Validate(txtRestoreURL, !string.IsNullOrEmpty(txtRestoreURL.Text), R.ErrorSharePointMissingRestoreUrl))
                return;

            // The backup file path is not checked for existence, only for being non-empty.
            if (!Validate(txtBackupFile, !string.IsNullOrEmpty(txtBackupFile.Text), R.ErrorSharePointMissingBackupFile))
                return;

            args.IsValid = true;
        }

        private void RestoreSiteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Depends on ActivityChanged having supplied a RestoreSiteBinder.
            Binder.Save(args.Parameters, this);
        }

        private void RestoreSiteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as RestoreSiteBinder;
            expWorkflow.IsExpanded = true;
        }
    }

}
