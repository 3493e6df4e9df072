using System;
using System.Collections.Generic;
using System.Windows;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using ActivityPresentation = BelveNex.Plugins.UI.ActivityPresentationAttribute;
using BelveNex.Plugins.UI.WPF.Controls;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(UpdateListItemActivity), AutowireBinder = true)]
    public partial class UpdateListItemEditor : ActivityPropertyPane
    {
        //Instance
        public UpdateListItemEditor()
        {
			InitializeComponent();
            this.sessionCtrl.ActivePane = this;
            this.fieldGridControl.DataList.Clear();
            this.fieldGridControl.ParentPropertyPane = this;
            ActivityChanged += this.UpdateListItemEditor_ActivityChanged;
            ActivityChanging += this.UpdateListItemEditor_ActivityChanging;
            ActivityValidating += this.UpdateListItemEditor_ActivityValidating;
        }

        public UpdateListItemBinder Binder
        {
            get { return DataContext as UpdateListItemBinder; }
            set { DataContext = value; }
        }

        void UpdateListItemEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //By default, mark as not valid and let the validation helpers determine if we can mark as valid
            args.IsValid = false;

            //Validation methods are used to give focus to invalid controls and show the error border with a descriptive error
            if (!this.Validate(txtListTitle, !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList)) return;
            // An item id is required because the update targets one existing item.
            if (!this.Validate(txtItemId, !string.IsNullOrEmpty(txtItemId.Text), R.ErrorSharePointMissingListItemId)) return;
            if (!this.sessionCtrl.Validate()) { this.sessionCtrl.expSession.IsExpanded = true; return; }

            //If we made it this far the activity is valid, mark as such so it can be saved
            args.IsValid = true;
        }

        void UpdateListItemEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.sessionCtrl.Save();
        }

        void UpdateListItemEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The grid works on the binder's DataList so edited, reset and deleted rows are saved
            // with the activity; this relies on DataContext being an UpdateListItemBinder here.
            this.fieldGridControl.DataList = Binder.DataList;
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
                var ctrl = new BelveNex.Plugins.SharePoint.UI.Controls.SharePointTitlesBrowser(this, SharePointObject.ListItems);
                ctrl.Owner = this.ActionWindow;
                ctrl.sharePointBrowserCancel += sharePointBrowser_sharePointBrowserCancel;
                ctrl.sharePointBrowserHandler += sharePointBrowser_sharePointBrowserHandler;
                ctrl.sharePointBrowserItemsHandler += sharePointBrowser_sharePointBrowserItemsHandler;
                ctrl.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Marking the event handled in finally stops the default browse action even when
                // opening the browser throws.
                args.Handled = true;
            }

        }

        private void sharePointBrowser_sharePointBrowserItemsHandler(List<FieldConstruct> fields)
        {
            // Unlike adding an item, no rows are prefilled for required fields, since an update
            // only changes the columns the user enters.
            if (fields != null && fields.Count > 0)
            {
                // Old columns and rows are cleared first so a newly browsed list does not keep
                // fields from the previous one.
                this.fieldGridControl.Reset();
                this.fieldGridControl.LoadColumns(fields);
            }
        }

    }
}
