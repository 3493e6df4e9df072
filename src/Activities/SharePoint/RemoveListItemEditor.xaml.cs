using System;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using ActivityPresentation = BelveNex.Plugins.UI.ActivityPresentationAttribute;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Actions;
using System.Windows;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(RemoveListItemActivity), AutowireBinder = true)]
    public partial class RemoveListItemEditor
    {
        //Instance
        public RemoveListItemEditor()
        {
			InitializeComponent();
            this.sessionCtrl.ActivePane = this;
            ActivityChanged += this.RemoveListItemEditor_ActivityChanged;
            ActivityChanging += this.RemoveListItemEditor_ActivityChanging;
            ActivityValidating += this.RemoveListItemEditor_ActivityValidating;
        }

        public RemoveListItemBinder Binder
        {
            get { return DataContext as RemoveListItemBinder; }
            set { DataContext = value; }
        }

        void RemoveListItemEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //By default, mark as not valid and let the validation helpers determine if we can mark as valid
            args.IsValid = false;

            //Validation methods are used to give focus to invalid controls and show the error border with a descriptive error
            if (!this.Validate(txtListTitle, !string.IsNullOrEmpty(this.txtListTitle.Text), R.ErrorSharePointMissingList)) return;
            // Filtering by query requires the query; any other choice requires the item ids
            // instead, and only the active one is checked.
            if (cmbFilter.SelectedIndex == (int)ListItemFilter.Query)
            {
                if (!this.Validate(txtQuery, !string.IsNullOrEmpty(this.txtQuery.Text), R.ErrorSharePointMissingQuery)) return;
            }
            else
            {
                if (!this.Validate(txtListItemIds, !string.IsNullOrEmpty(this.txtListItemIds.Text), R.ErrorSharePointMissingListItemIds)) return;
            }

            // Session settings are validated after the list inputs; a failure opens the session
            // expander so the error can be seen.
            if (!this.sessionCtrl.Validate()) { this.sessionCtrl.expSession.IsExpanded = true; return; }

            //If we made it this far the activity is valid, mark as such so it can be saved
            args.IsValid = true;
        }

        void RemoveListItemEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Session settings are saved into the activity before it is stored.
            this.sessionCtrl.Save();
        }

        void RemoveListItemEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Session settings are loaded from the activity and the list section is expanded each
            // time a new activity is shown.
            this.sessionCtrl.Load();
            this.expListItem.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtListTitle.Text = documentPath;
        }

        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as BelveNex.Plugins.SharePoint.UI.Controls.SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // List mode is used here and no item handler is wired, since removing items needs
                // no field grid.
                var ctrl = new BelveNex.Plugins.SharePoint.UI.Controls.SharePointTitlesBrowser(this, SharePointObject.List);
                ctrl.Owner = this.ActionWindow;
                ctrl.sharePointBrowserCancel += sharePointBrowser_sharePointBrowserCancel;
                ctrl.sharePointBrowserHandler += sharePointBrowser_sharePointBrowserHandler;
                ctrl.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Handled is set in finally so the control's default browse action never runs,
                // whether the dialog opened or failed.
                args.Handled = true;
            }

        }

    }
}
