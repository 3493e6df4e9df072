/*
 * Property pane for the create-list activity. It requires a list title and valid session settings,
 * saves the session control's state before the activity changes and reloads it afterwards. It also
 * passes the binder's field list to the field grid.
 */
using System.Windows;
using BelveNex.Utilities.UI;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins;

using BelveNex.Plugins.SharePoint.Actions.Lists;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for CreateListEditor.xaml
    /// </summary>
    [ActivityPresentationAttribute(Presents = typeof(BelveNex.Plugins.SharePoint.Activities.SharePoint.CreateListActivity), AutowireBinder = true)]
    public partial class CreateListEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Clears the grid's list and points the grid and the session control at this pane before
        /// the three event handlers are attached.
        /// </summary>
        public CreateListEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            fieldGridControl.FieldList.Clear();
            fieldGridControl.ParentPropertyPane = this;

            ActivityChanged += new ActivityChangedEventHandler(CreateListEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(CreateListEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(CreateListEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the binder that contains all the adjustable properties of the activity.
        /// </summary>
        public CreateListBinder Binder
        {
            get { return DataContext as CreateListBinder; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Starts as invalid so each early return rejects the activity; the title is checked before
        /// the session, so only the first problem is reported. A failed session check opens its
        /// expander so the user can see it.
        /// </summary>
        private void CreateListEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
          args.IsValid = false;

          if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text), R.ErrorSharePointMissingList))
            return;

          if (!sessionCtrl.Validate())
          {
            sessionCtrl.expSession.IsExpanded = true;
            return;
          }

          args.IsValid = true;
        }

        /// <summary>
        /// Stores the session control's state before the activity is replaced, pairing with Load in
        /// the changed handler.
        /// </summary>
        private void CreateListEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
          sessionCtrl.Save();
        }

        private void CreateListEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
          // Hands the grid the binder's field list on every change; Binder is the DataContext,
          // and this line needs it to be a CreateListBinder.
          fieldGridControl.FieldList = Binder.FieldList;

          sessionCtrl.Load();
          expList.IsExpanded = true;
        }
    }
}
