/*
 * Backs the property pane for the add-to-role activity by hooking its activity events. Validation
 * rejects the activity at the first empty required field, and which list and item fields are
 * required depends on the chosen target. On changing and changed, the session control saves and
 * reloads its state. A browse button opens a list picker whose choice fills the list title box,
 * and the binder is kept in DataContext.
 */
using System;
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for AddToRoleEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(AddToRoleActivity), AutowireBinder = true)]
    public partial class AddToRoleEditor : ActivityPropertyPane
    {
        public AddToRoleEditor()
        {
            InitializeComponent();

            // Set after InitializeComponent, which assigns the named sessionCtrl field, and before
            // the handlers below that call its Validate, Save and Load.
            this.sessionCtrl.ActivePane = this;

            this.ActivityChanged += new ActivityChangedEventHandler(this.AddToRoleEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.AddToRoleEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.AddToRoleEditor_ActivityValidating);
        }

        public AddToRoleBinder Binder
        {
            get
            {
                return this.DataContext as AddToRoleBinder;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #region Aml Bindings
        private void AddToRoleEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that each early return below rejects the activity; only the last
            // line accepts it.
            args.IsValid = false;

            if (!base.Validate(this.txtRoleName, !string.IsNullOrEmpty(this.txtRoleName.Text), R.ErrorSharePointMissingRoleName))
                return;

            // The selected index is cast straight to the enum, so the combo's items must follow
            // the enum's value order: index 2 becomes the member whose value is 2.
            PermissionObject addTo = (PermissionObject)this.cmbAddTo.SelectedIndex;

            // Site needs no list; any other target needs a list title, and a list item target also
            // needs an item id.
            if (addTo != PermissionObject.Site)
            {
                if (!base.Validate(this.txtListTitle, !string.IsNullOrEmpty(this.txtListTitle.Text), R.ErrorSharePointMissingList))
                    return;

                if (addTo == PermissionObject.ListItem)
                {
                    if (!base.Validate(this.txtItemId, !string.IsNullOrEmpty(this.txtItemId.Text), R.ErrorSharePointMissingListItemId))
                        return;
                }
            }

            // Both options check the same txtAdd box and differ only in the message passed; if
            // neither is checked, txtAdd is not required.
            if (this.rdbGroup.IsChecked == true)
            {
                if (!base.Validate(this.txtAdd, !string.IsNullOrEmpty(this.txtAdd.Text),
                                                R.ErrorSharePointMissingGroupId))
                    return;
            }

            if (this.rdbUser.IsChecked == true)
            {
                if (!base.Validate(this.txtAdd, !string.IsNullOrEmpty(this.txtAdd.Text),
                                                R.ErrorSharePointMissingUserLogin))
                    return;
            }

            if(!this.sessionCtrl.Validate())
            {
                // Opens the session expander so the fields that failed are visible.
                this.sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        private void AddToRoleEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves session state as the activity changes; ActivityChanged then loads it back.
            this.sessionCtrl.Save();
        }

        private void AddToRoleEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.sessionCtrl.Load();

            this.expSite.IsExpanded = true;
        }

        #endregion

        #region SharePointBrowser
        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtListTitle.Text = documentPath;
        }
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        /// <summary>
        /// Shows the list picker modally, owned by the action window; its handlers fill
        /// txtListTitle or close it. Errors go to a message box, and finally marks the click
        /// handled even after an exception.
        /// </summary>
        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointTitlesBrowser frm = new SharePointTitlesBrowser(this, SharePointObject.List);
                frm.Owner = this.ActionWindow;
                frm.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(this.sharePointBrowser_sharePointBrowserCancel);
                frm.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(this.sharePointBrowser_sharePointBrowserHandler);
                frm.ShowDialog();
            }
            catch (Exception exp)
            {
                System.Windows.MessageBox.Show(exp.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }
        #endregion
    }
}
