using System;
using System.Collections.Generic;
using System.Windows;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using ActivityPresentation = BelveNex.Plugins.UI.ActivityPresentationAttribute;
using BelveNex.Plugins.UI.WPF.Controls;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentationAttribute(Presents = typeof(AddListItemActivity), AutowireBinder = true)]
    public partial class AddListItemEditor : ActivityPropertyPane
    {
        //Instance
        public AddListItemEditor()
        {
			InitializeComponent();
            this.sessionCtrl.ActivePane = this;
            this.fieldGridControl.DataList.Clear();
            this.fieldGridControl.ParentPropertyPane = this;
            ActivityChanged += this.AddListItemEditor_ActivityChanged;
            ActivityChanging += this.AddListItemEditor_ActivityChanging;
            ActivityValidating += this.AddListItemEditor_ActivityValidating;
        }

        public AddListItemBinder Binder
        {
            get { return DataContext as AddListItemBinder; }
            set { DataContext = value; }
        }

        void AddListItemEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //By default, mark as not valid and let the validation helpers determine if we can mark as valid
            args.IsValid = false;

            //Validation methods are used to give focus to invalid controls and show the error border with a descriptive error
            if (!this.Validate(txtListTitle, !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList)) return;
            // The session is checked last; on failure its expander is opened so the invalid
            // connection fields are visible.
            if (!this.sessionCtrl.Validate()) { this.sessionCtrl.expSession.IsExpanded = true; return; }

            //If we made it this far the activity is valid, mark as such so it can be saved
            args.IsValid = true;
        }

        void AddListItemEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Connection settings are written back before the activity is saved so they persist
            // with it.
            this.sessionCtrl.Save();
        }

        void AddListItemEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The grid works on the binder's own DataList, so rows added, prefilled or deleted here
            // are the ones saved with the activity; this assumes DataContext already holds an
            // AddListItemBinder when the activity changes.
            this.fieldGridControl.DataList = Binder.DataList;
            this.sessionCtrl.Load();
            this.expList.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            this.txtListTitle.Text = documentPath;
        }

        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as BelveNex.Plugins.SharePoint.UI.Controls.SharePointTitlesBrowser).Close();
        }

        private void sharePointBrowser_sharePointBrowserItemsHandler(List<FieldConstruct> fields)
        {
            // A null or empty field list leaves the current columns and rows untouched instead of
            // clearing them.
            if (fields != null && fields.Count > 0)
            {
                // Reset before LoadColumns so columns and rows from a previously browsed list do
                // not mix with the new one.
                this.fieldGridControl.Reset();
                this.fieldGridControl.LoadColumns(fields);

                foreach (var field in fields)
                {
                    // Only fields whose Required text equals "true" in any case get a row, so a
                    // missing or "TRUE" value behaves as stated.
                    if (field.Required.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        CellDataConstruct cell = new CellDataConstruct();
                        cell.Name = field.InternalName;
                        // The placeholder names the field type, so a required Number field starts
                        // with an "enter value" text for Number that the user must replace.
                        cell.Value = String.Format(R.EnterValue, field.Type);
                        this.fieldGridControl.DataList.Add(cell);
                    }
                }

            }
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                LoadBrowser(); 
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Handled is set even after a failure so the text box does not run its own file
                // browser.
                args.Handled = true;
            }
        }

        private void LoadBrowser()
        {
            // ListItems mode makes the browser report both the chosen title and its fields through
            // the item handler.
            var ctrl = new BelveNex.Plugins.SharePoint.UI.Controls.SharePointTitlesBrowser(this, SharePointObject.ListItems);
            ctrl.Owner = this.ActionWindow;
            ctrl.sharePointBrowserCancel += sharePointBrowser_sharePointBrowserCancel;
            ctrl.sharePointBrowserHandler += sharePointBrowser_sharePointBrowserHandler;
            ctrl.sharePointBrowserItemsHandler += sharePointBrowser_sharePointBrowserItemsHandler;
            ctrl.ShowDialog();
        }

    }
}
