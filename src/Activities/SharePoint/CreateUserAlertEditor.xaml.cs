/*
 * Supplies the property pane for the create-user-alert activity: it shows the activity's binder as
 * its data context, checks the form before the activity is accepted, and hands the entered values
 * back to the binder. ActivityChanged installs the binder, ActivityChanging has that binder save
 * through the pane into the event's parameters, and ActivityValidating runs the field checks in a
 * fixed order. A modal list browser, opened from the Go button, writes the path the user picks
 * into the list text box.
 */
using System;
using System.Windows;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(CreateUserAlertActivity))]
    public partial class CreateUserAlertEditor : ActivityPropertyPane
    {
        public CreateUserAlertEditor()
        {
            // The handlers below read the named controls that InitializeComponent creates from the
            // XAML.
            InitializeComponent();

            ActivityChanged += CreateUserAlertEditor_ActivityChanged;
            ActivityChanging += CreateUserAlertEditor_ActivityChanging;
            ActivityValidating += CreateUserAlertEditor_ActivityValidating;
        }

        /// <summary>
        /// Hides the base Binder with a typed view of DataContext; the as cast gives null when the
        /// context holds some other binder type.
        /// </summary>
        public new CreateUserAlertBinder Binder
        {
            get { return DataContext as CreateUserAlertBinder; }
            set { DataContext = value; }
        }

        private void CreateUserAlertEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return below leaves the activity rejected; only
            // getting through every check sets it true.
            args.IsValid = false;

            if (!Validate(txtSiteURL, !string.IsNullOrEmpty(txtSiteURL.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // The combo index is cast straight to the enum, so the item order in the combo must
            // match the enum order. With nothing selected the index is -1, which is not LoginName, so
            // the email message is shown.
            UserAlertFilter userAlert = (UserAlertFilter)cmbUserFilter.SelectedIndex;
            // Both branches require the same non-empty user box; the filter only decides whether
            // the error asks for a login name or an email.
            if (userAlert == UserAlertFilter.LoginName)
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingLoginName))
                    return;
            }
            else
            {
                if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingUserEmail))
                    return;
            }

            if (!Validate(txtUser, !string.IsNullOrEmpty(txtUser.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            if (!Validate(txtList, !string.IsNullOrEmpty(txtList.Text), R.ErrorSharePointMissingList))
                return;
             
            if (!Validate(txtTitle, !string.IsNullOrEmpty(txtTitle.Text), R.ErrorSharePointMissingUserAlertTitle))
                return;
             
            args.IsValid = true;
        }

        private void CreateUserAlertEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Relies on ActivityChanged having set a CreateUserAlertBinder first, since Binder is
            // null otherwise.
            Binder.Save(args.Parameters, this);
        }

        private void CreateUserAlertEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Replacing the DataContext makes the XAML bindings show the new activity's values;
            // the workflow expander is opened on every change.
            Binder = args.Binder as CreateUserAlertBinder;
            expWorkflow.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The picked path goes into the same list box that the validator requires to be
            // non-empty.
            txtList.Text = documentPath;
        }

        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender,  FileBrowserButtonClickedEventArgs args)
        {
            try {
                // Owned by the action window so the modal dialog stays tied to it; the browser is
                // asked for list objects.
                SharePointTitlesBrowser fileBrowser = new SharePointTitlesBrowser(this, SharePointObject.List)
                                                          {
                                                              Owner = ActionWindow
                                                          };
                fileBrowser.sharePointBrowserCancel +=
                    sharePointBrowser_sharePointBrowserCancel;

                fileBrowser.sharePointBrowserHandler += 
                    sharePointBrowser_sharePointBrowserHandler;

                // Blocks until the browser closes; the selection and cancel handlers run while it
                // is open.
                fileBrowser.ShowDialog();
            } catch(Exception e) {
                // A failure while creating or running the browser is shown to the user instead of
                // leaving this handler.
                MessageBox.Show(e.Message);
            } finally {
                // The click is marked handled whether the dialog ran normally or threw.
                args.Handled = true;
            }
        }
    }
}
