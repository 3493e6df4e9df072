/*
 * Supplies the property pane for the list-audit-logs activity. ActivityChanged loads the binder as
 * data context, ActivityChanging has it save through the pane, and ActivityValidating requires a
 * site URL and then a result dataset name.
 */
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(ListAuditLogsActivity))]
    public partial class ListAuditLogsEditor : ActivityPropertyPane
    {
        public ListAuditLogsEditor()
        {
            InitializeComponent();

            ActivityChanged += ListAuditLogsEditor_ActivityChanged;
            ActivityChanging += ListAuditLogsEditor_ActivityChanging;
            ActivityValidating += ListAuditLogsEditor_ActivityValidating;
        }

        public new ListAuditLogsBinder Binder
        {
            get { return DataContext as ListAuditLogsBinder; }
            set { DataContext = value; }
        }

        private void ListAuditLogsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless both checks pass.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !string.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;
            
            // Reached only when the site URL is present, so at most one error is reported per run.
            if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
                return;
             
            args.IsValid = true;
        }

        private void ListAuditLogsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Requires the binder set by ActivityChanged to be a ListAuditLogsBinder.
            Binder.Save(args.Parameters, this);
        }

        private void ListAuditLogsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as ListAuditLogsBinder;
            expWorkflow.IsExpanded = true;
        }
    }

}
