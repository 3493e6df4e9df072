/*
 * A WPF property pane for the add-view activity, backed by an AddViewBinder held in DataContext.
 * When an activity is loaded, the binder arrives in the event arguments, the session settings are
 * loaded and the site section is expanded. Before the activity changes, session settings are saved
 * and the binder writes the pane's values into the outgoing parameters. Validation requires the
 * list, view, columns and row limit fields to be non-empty, then checks the session control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for AddViewEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(AddViewActivity))]
    public partial class AddViewEditor : ActivityPropertyPane
    {
        public AddViewEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(AddViewEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(AddViewEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(AddViewEditor_ActivityValidating);
        }

        public new AddViewBinder Binder
        {
            get
            {
                return this.DataContext as AddViewBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void AddViewEditor_ActivityValidating(Object sender, ActivityValidateEventArgs args)
        {
            // Defaults to invalid; the checks stop at the first empty field.
            args.IsValid = false;

            if (!Validate(txtList, !String.IsNullOrEmpty(txtList.Text), R.ErrorSharePointMissingList))
                return;

            if (!Validate(txtView, !String.IsNullOrEmpty(txtView.Text), R.ErrorSharePointMissingView))
                return;

            if (!Validate(txtColumns, !String.IsNullOrEmpty(txtColumns.Text), R.ErrorSharePointMissingViewColumns))
                return;

            // Only checks for presence; the row limit text is not parsed as a number here.
            if (!Validate(txtRowLimit, !String.IsNullOrEmpty(txtRowLimit.Text), R.ErrorSharePointMissingRowLimit))
                return;

            if (!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        private void AddViewEditor_ActivityChanging(Object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();

            // Requires Binder to have been set to an AddViewBinder in ActivityChanged; otherwise
            // the getter returns null.
            Binder.Save(args.Parameters, this);
        }

        private void AddViewEditor_ActivityChanged(Object sender, ActivityChangedEventArgs args)
        {
            // The 'as' cast yields null for any other binder type.
            Binder = args.Binder as AddViewBinder;

            sessionCtrl.Load();

            expSite.IsExpanded = true;
        }
    }
}
