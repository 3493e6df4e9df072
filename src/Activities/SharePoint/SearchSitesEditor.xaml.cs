/*
 * Edits a search-sites activity that needs a query, a result dataset and a row limit.
 * ActivityChanged takes the activity's binder as DataContext, loads the session control and opens
 * the site expander. ActivityChanging saves the session control and then the binder into the
 * activity parameters. ActivityValidating checks the three fields in order, then the session
 * options.
 */
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Activities.SharePoint;
using AmlParam = BelveNex.Plugins.AmlParam;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(SearchSitesActivity))]
    public partial class SearchSitesEditor : Plugins.UI.WPF.ActivityPropertyPane
    {
        public SearchSitesEditor()
        {
            InitializeComponent();

            this.sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(SearchSitesEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(SearchSitesEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(SearchSitesEditor_ActivityValidating);
        }

        public SearchSitesBinder Binder
        {
            // Null when DataContext is not a SearchSitesBinder.
            get { return this.DataContext as SearchSitesBinder; }
            set { this.DataContext = value; }
        }

        void SearchSitesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Only reaching the end marks the activity valid.
            args.IsValid = false;

            if (!Validate(this.txtQuery, !string.IsNullOrEmpty(this.txtQuery.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingSearchQuery)) return;

            if (!Validate(this.txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingDataset)) return;

            // The row limit is only checked for being non-empty; its text is not parsed as a
            // number here.
            if (!Validate(this.txtRowLimit, !string.IsNullOrEmpty(this.txtRowLimit.Text),
                        BelveNex.Resources.Plugins.SharePoint.R.ErrorSharePointMissingRowLimit)) return;

            //Validate generic session options
            if (!this.sessionCtrl.Validate())
            {
                // Opens the session expander to show why validation failed.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        void SearchSitesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
            // Relies on ActivityChanged having set Binder; Binder is null if that never ran or the
            // cast there failed.
            Binder.Save(args.Parameters, this);
        }

        void SearchSitesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as SearchSitesBinder;
            this.sessionCtrl.Load();
            this.expSite.IsExpanded = true;
        }
    }
}
