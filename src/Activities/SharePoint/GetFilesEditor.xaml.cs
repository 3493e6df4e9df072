/*
 * Property pane for GetFilesActivity that collects a document library title, a query and a result
 * dataset name, along with session settings from an embedded session control. Showing an activity
 * loads the session control and opens the List Item expander, and the changing event saves the
 * control. Validation walks the three text fields in order and then the session. The browse button
 * opens a modal SharePointTitlesBrowser in Library mode, so its pick fills the library title
 * rather than a list title.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources;
using BelveNex.Utilities.UI.Export;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    [ActivityPresentation(Presents = typeof(GetFilesActivity), AutowireBinder = true)]
    public partial class GetFilesEditor : ActivityPropertyPane
    {
        #region Constructor

        public GetFilesEditor()
        {
            InitializeComponent();
            // Gives the session control this pane before the handlers below start calling into it.
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(GetFilesEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(GetFilesEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(GetFilesEditor_ActivityValidating);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the binder object.
        /// </summary>
        public GetFilesBinder Binder
        {
            // Yields null when the DataContext is not a GetFilesBinder.
            get { return DataContext as GetFilesBinder; }
            set { DataContext = value; }
        }

        #endregion


        #region Private Methods

        private void GetFilesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Invalid by default, and only the final branch sets it true.
            args.IsValid = false;

            // Checks run in the order library title, query, result dataset. The first empty one
            // ends validation, and the session is checked last.
            if (!Validate(txtDocLibraryTitle, 
                !string.IsNullOrEmpty(txtDocLibraryTitle.Text), R.ErrorSharePointMissingDocLibrary))
                return;

            if (!Validate(txtQuery, 
                !string.IsNullOrEmpty(txtQuery.Text), R.ErrorSharePointMissingQuery))
                return;

            if (!Validate(txtResultDataset, 
                !string.IsNullOrEmpty(txtResultDataset.Text),  R.ErrorSharePointMissingDataset))
                return;

            if (!sessionCtrl.Validate())
            {
                // Opens the control's Session expander when its fields fail.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void GetFilesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Stores session edits before another activity replaces the current one.
            sessionCtrl.Save();
        }

        private void GetFilesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Loads the session values, then opens the List Item expander for the newly shown
            // activity.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The chosen library path replaces the typed library title.
            this.txtDocLibraryTitle.Text = documentPath;
        }

        /// <summary>
        /// Closing the sending browser ends the modal dialog in btnGo_Click.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        #endregion
        
        #region UI Hanlders

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Library mode, unlike the list panes, and a new instance per click keeps the
                // callbacks from accumulating.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.Library);
                // Parent window for the modal dialog.
                sharePointBrowser.Owner = ActionWindow;

                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);

                // Returns once the browser closes, after any selection has set txtDocLibraryTitle.
                sharePointBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors creating or showing the browser become a message to the user.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Sets Handled in every case, including after an exception.
                args.Handled = true;
            }
        }
        #endregion

    }
}
