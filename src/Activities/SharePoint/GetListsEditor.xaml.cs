/*
 * Property pane for the get-lists activity. It requires only a result dataset name and valid
 * session settings, saves the session control's state when the activity is about to change and
 * reloads it after the change, then opens the list section.
 */
using System.Windows;
using BelveNex.Utilities.UI;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins;

using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for GetListsEditor.xaml
    /// </summary>
    [ActivityPresentationAttribute(Presents = typeof(BelveNex.Plugins.SharePoint.Activities.SharePoint.GetListsActivity), AutowireBinder = true)]
    public partial class GetListsEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Ties the session control to this pane before subscribing to the events.
        /// </summary>
        public GetListsEditor()
        {
          this.InitializeComponent();

          sessionCtrl.ActivePane = this;

          ActivityChanged += new ActivityChangedEventHandler(GetListsEditor_ActivityChanged);
          ActivityChanging += new ActivityChangingEventHandler(GetListsEditor_ActivityChanging);
          ActivityValidating += new ActivityValidateEventHandler(GetListsEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the binder that contains all the adjustable properties of the activity.
        /// </summary>
        public GetListsBinder Binder
        {
          get { return DataContext as GetListsBinder; }
          set{ DataContext = value; }
        }

        /// <summary>
        /// Begins invalid so either early return rejects the activity; the dataset name is checked
        /// before the session, and a session failure expands the session section to show it.
        /// </summary>
        private void GetListsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
          args.IsValid = false;

          if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
            return;

          if (!sessionCtrl.Validate())
          {
            sessionCtrl.expSession.IsExpanded = true;
            return;
          }

          args.IsValid = true;
        }

        /// <summary>
        /// Saves before the switch; the changed handler loads the session control again for the new
        /// activity.
        /// </summary>
        private void GetListsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
          sessionCtrl.Save();
        }

        private void GetListsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
          sessionCtrl.Load();
          expList.IsExpanded = true;
        }
    }
}
