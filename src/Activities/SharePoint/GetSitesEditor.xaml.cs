using System.Windows;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using ActivityPresentation = BelveNex.Plugins.UI.ActivityPresentationAttribute;
using BelveNex.Plugins.UI.WPF.Controls;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(GetSitesActivity), AutowireBinder = true)]
    public partial class GetSitesEditor
    {
        //Instance
        public GetSitesEditor()
        {
			InitializeComponent();
            this.sessionCtrl.ActivePane = this;
            ActivityChanged += this.GetSitesEditor_ActivityChanged;
            ActivityChanging += this.GetSitesEditor_ActivityChanging;
            ActivityValidating += this.GetSitesEditor_ActivityValidating;
        }

        public GetSitesBinder Binder
        {
            get { return DataContext as GetSitesBinder; }
            set { DataContext = value; }
        }

        void GetSitesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //By default, mark as not valid and let the validation helpers determine if we can mark as valid
            args.IsValid = false;

            //Validation methods are used to give focus to invalid controls and show the error border with a descriptive error
            if (!this.Validate(txtResultDataset, !string.IsNullOrEmpty(this.txtResultDataset.Text), R.ErrorSharePointMissingDataset)) return;
            // The session is validated after the dataset; on failure its expander opens to show
            // the invalid connection fields.
            if (!this.sessionCtrl.Validate()) { this.sessionCtrl.expSession.IsExpanded = true; return; }

            //If we made it this far the activity is valid, mark as such so it can be saved
            args.IsValid = true;
        }

        void GetSitesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Connection settings are saved into the activity before it is stored, so they survive
            // reopening.
            this.sessionCtrl.Save();
        }

        void GetSitesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Connection settings are restored from the activity and the site section is expanded
            // whenever a new activity is shown.
            this.sessionCtrl.Load();
            this.expSite.IsExpanded = true;
        }

    }
}
