/*
 * Property pane for the get-list-items activity. It requires a list title, a query and a result
 * dataset name plus valid session settings, and saves the session control before the activity
 * changes and reloads it afterwards. A browse button opens a modal SharePoint list browser whose
 * selection fills the list title and whose cancel closes it.
 */
using System;
using System.Windows;
using BelveNex.Utilities.UI;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins;

using BelveNex.Plugins.SharePoint.Actions.Lists;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for GetListItemsEditor.xaml
    /// </summary>
    [ActivityPresentationAttribute(Presents = typeof(BelveNex.Plugins.SharePoint.Activities.SharePoint.GetListItemsActivity), AutowireBinder = true)]
    public partial class GetListItemsEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Links the session control to this pane and hooks the change and validation events.
        /// </summary>
        public GetListItemsEditor()
        {
          this.InitializeComponent();
          sessionCtrl.ActivePane = this;

          ActivityChanged += new ActivityChangedEventHandler(GetListItemsEditor_ActivityChanged);
          ActivityChanging += new ActivityChangingEventHandler(GetListItemsEditor_ActivityChanging);
          ActivityValidating += new ActivityValidateEventHandler(GetListItemsEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the binder that contains all the adjustable properties of the activity.
        /// </summary>
        public GetListItemsBinder Binder
        {
          get { return DataContext as GetListItemsBinder; }
          set{ DataContext = value; }
        }

        /// <summary>
        /// Checks run in the order list title, query, result dataset, then session, and stop at the
        /// first failure with IsValid still false; for example an empty query with a filled title
        /// reports only the missing query.
        /// </summary>
        private void GetListItemsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
          args.IsValid = false;

          if (!Validate(txtListTitle, !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList))
            return;

          if (!Validate(txtQuery, !string.IsNullOrEmpty(txtQuery.Text), R.ErrorSharePointMissingQuery))
            return;

          if (!Validate(txtResultDataset, !string.IsNullOrEmpty(txtResultDataset.Text), R.ErrorSharePointMissingDataset))
            return;

          // Opens the session expander so the failing session fields are visible.
          if (!sessionCtrl.Validate())
          {
            sessionCtrl.expSession.IsExpanded = true;
            return;
          }

          args.IsValid = true;
        }

        /// <summary>
        /// Keeps the session control's state before the pane moves to another activity.
        /// </summary>
        private void GetListItemsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
          sessionCtrl.Save();
        }

        /// <summary>
        /// Reloads session state and opens the list-item section for the new activity.
        /// </summary>
        private void GetListItemsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
          sessionCtrl.Load();
          expListItem.IsExpanded = true;
        }

        /// <summary>
        /// Writes the browser's chosen list into the title box, which validation checks first.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtListTitle.Text = documentPath;
        }

        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            var browser = sender as Controls.SharePointTitlesBrowser;
            browser.Close();
        }

        /// <summary>
        /// Shows the browser modally in list mode; errors go to a message box, and the finally
        /// block marks the click handled even after an error.
        /// </summary>
        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            Controls.SharePointTitlesBrowser sharePointBrowser;

            try
            {
                sharePointBrowser = new Controls.SharePointTitlesBrowser(this, SharePointObject.List);
                sharePointBrowser.Owner = ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new Controls.SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new Controls.SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }
    }
}
