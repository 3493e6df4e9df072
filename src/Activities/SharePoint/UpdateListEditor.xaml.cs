/*
 * Property pane for the update-list activity. It requires a list title and valid session settings,
 * saves the session control before the activity changes and reloads it afterwards, and shares the
 * binder's field list with the field grid. The browse button opens a modal SharePoint list browser
 * whose selection fills the title box and whose cancel closes it.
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
    /// Interaction logic for UpdateListEditor.xaml
    /// </summary>
    [ActivityPresentationAttribute(Presents = typeof(BelveNex.Plugins.SharePoint.Activities.SharePoint.UpdateListActivity), AutowireBinder = true)]
    public partial class UpdateListEditor : ActivityPropertyPane
    {
        /// <summary>
        /// The grid's own list is cleared and the grid is told which pane owns it, before the
        /// change handler later replaces that list with the binder's.
        /// </summary>
        public UpdateListEditor()
        {
          this.InitializeComponent();
          sessionCtrl.ActivePane = this;
          fieldGridControl.FieldList.Clear();
          fieldGridControl.ParentPropertyPane = this;

          ActivityChanged += new ActivityChangedEventHandler(UpdateListEditor_ActivityChanged);
          ActivityChanging += new ActivityChangingEventHandler(UpdateListEditor_ActivityChanging);
          ActivityValidating += new ActivityValidateEventHandler(UpdateListEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the binder that contains all the adjustable properties of the activity.
        /// </summary>
        public UpdateListBinder Binder
        {
          get { return DataContext as UpdateListBinder; }
          set{ DataContext = value; }
        }

        /// <summary>
        /// IsValid stays false unless both the list title and the session pass; the title is
        /// checked first, and a session failure opens the session expander.
        /// </summary>
        private void UpdateListEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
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
        /// Stores the session control's state before the activity is swapped; the changed handler
        /// loads it back.
        /// </summary>
        private void UpdateListEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
          sessionCtrl.Save();
        }

        private void UpdateListEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
          // Hands the grid the binder's field list on every change; Binder must be an
          // UpdateListBinder here.
          fieldGridControl.FieldList = Binder.FieldList;

          // Loads session state after the grid gets its list, then opens the list section.
          sessionCtrl.Load();
          expList.IsExpanded = true;
        }

        /// <summary>
        /// Puts the list chosen in the browser into the title box that validation requires.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            txtListTitle.Text = documentPath;
        }

        /// <summary>
        /// Closes the browser that raised the cancel callback.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            var browser = sender as Controls.SharePointTitlesBrowser;
            browser.Close();
        }

        /// <summary>
        /// Builds the browser in list mode with the action window as owner and waits in ShowDialog;
        /// any exception is shown by its message, and the finally block marks the click handled
        /// either way.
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
