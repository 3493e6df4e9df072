/*
 * Property pane for the delete-list activity. It requires a list title and valid session settings,
 * saves the session control before the activity changes and reloads it after. The user can pick
 * the title from a SharePoint list browser: the browse button opens a modal browser whose
 * selection callback writes into the title box and whose cancel callback closes the browser.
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
    /// Interaction logic for DeleteListEditor.xaml
    /// </summary>
    [ActivityPresentationAttribute(Presents = typeof(BelveNex.Plugins.SharePoint.Activities.SharePoint.DeleteListActivity), AutowireBinder = true)]
    public partial class DeleteListEditor : ActivityPropertyPane
    {
        public DeleteListEditor()
        {
            InitializeComponent();
            sessionCtrl.ActivePane = this;

            ActivityChanged += new ActivityChangedEventHandler(DeleteListEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(DeleteListEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(DeleteListEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the binder that contains all the adjustable properties of the activity.
        /// </summary>
        public DeleteListBinder Binder
        {
            get { return DataContext as DeleteListBinder; }
            set { DataContext = value; }
        }

        /// <summary>
        /// IsValid is false until every check passes; an empty list title fails first, and a failed
        /// session check expands the session section before returning.
        /// </summary>
        private void DeleteListEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
          args.IsValid = false;

          if (!Validate(txtListTitle, !string.IsNullOrEmpty(txtListTitle.Text), R.ErrorSharePointMissingList))
            return;

          if (!sessionCtrl.Validate())
          {
            sessionCtrl.expSession.IsExpanded = true;
            return;
          }

          args.IsValid = true;
        }

        /// <summary>
        /// Stores the session control's state before the activity changes; the changed handler
        /// calls Load on the same control.
        /// </summary>
        private void DeleteListEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
          sessionCtrl.Save();
        }

        private void DeleteListEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
          sessionCtrl.Load();
          expList.IsExpanded = true;
        }

        /// <summary>
        /// Called by the browser with the chosen list; the path becomes the list title that
        /// validation checks.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtListTitle.Text = documentPath;
        }

        /// <summary>
        /// The browser passes itself as sender, and this closes it.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as Controls.SharePointTitlesBrowser).Close();
        }

        /// <summary>
        /// Opens the browser in list mode, owned by the action window, and blocks in ShowDialog
        /// until it closes. Any exception is shown in a message box, and the click is marked
        /// handled in every case.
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
