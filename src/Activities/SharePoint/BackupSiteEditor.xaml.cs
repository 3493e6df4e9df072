/*
 * A WPF property pane for the backup-site activity with no session control. Loading an activity
 * stores its binder in DataContext and expands the expWorkflow section. Leaving it saves the
 * pane's values through the binder into the outgoing parameters. Validation requires a site URL
 * and a backup file, checked in that order.
 */
using System;

using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for BackupSiteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(BackupSiteActivity))]
    public partial class BackupSiteEditor : ActivityPropertyPane
    {
        public BackupSiteEditor()
        {
            InitializeComponent();

            this.ActivityChanged += new ActivityChangedEventHandler(BackupSiteEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(BackupSiteEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(BackupSiteEditor_ActivityValidating);
        }

        public new BackupSiteBinder Binder
        {
            get
            {
                return this.DataContext as BackupSiteBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void BackupSiteEditor_ActivityValidating(Object sender, ActivityValidateEventArgs args)
        {
            // Invalid by default; the first empty field returns early and the rest are not
            // checked.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !String.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            if (!Validate(txtBackupFile, !String.IsNullOrEmpty(txtBackupFile.Text), R.ErrorSharePointMissingBackupFile))
                return;

            args.IsValid = true;
        }

        private void BackupSiteEditor_ActivityChanging(Object sender, ActivityChangingEventArgs args)
        {
            // Depends on Binder being set by ActivityChanged, since the getter reads DataContext.
            Binder.Save(args.Parameters, this);
        }

        private void BackupSiteEditor_ActivityChanged(Object sender, ActivityChangedEventArgs args)
        {
            // Assigning Binder sets DataContext, which refreshes the XAML bindings to the new
            // activity's binder.
            Binder = args.Binder as BackupSiteBinder;

            expWorkflow.IsExpanded = true;
        }
    }
}
