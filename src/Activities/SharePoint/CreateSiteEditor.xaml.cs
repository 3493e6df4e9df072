/*
 * Supplies the property pane for CreateSiteActivity, requiring a title, template type, URL and
 * language before the session settings are checked. The session control is saved on
 * ActivityChanging and reloaded on ActivityChanged, after which the site expander is opened. A
 * browse button opens a SharePointTitlesBrowser for sites as a modal dialog; its select event
 * writes the chosen value into the template type box, and its cancel event closes the dialog.
 */
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using System;
using System.Windows;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for CreateSiteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(CreateSiteActivity), AutowireBinder = true)]
    public partial class CreateSiteEditor : ActivityPropertyPane
    {
        public CreateSiteEditor()
        {
            // InitializeComponent has to come before the session wiring, because sessionCtrl is
            // one of the controls it creates.
            InitializeComponent();

            //Assign the active pane
            sessionCtrl.ActivePane = this;

            //Wire up events
            ActivityChanged += CreateSiteEditor_ActivityChanged;
            ActivityChanging += CreateSiteEditor_ActivityChanging;
            ActivityValidating += CreateSiteEditor_ActivityValidating;
        }

        //Strongly typed data context
        public CreateSiteBinder Binder
        {
            get { return DataContext as CreateSiteBinder; }
            set { DataContext = value; }
        }

        #region Validation

        /// <summary>
        /// Checks run in the order title, template type, URL, language, then session, and the first
        /// failing one returns with IsValid still false. For example, a filled title with an empty
        /// template type stops at the second check, and the URL is not checked.
        /// </summary>
        private void CreateSiteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            //Default validation state
            args.IsValid = false;

            if(!Validate(txtTitle, !String.IsNullOrEmpty(txtTitle.Text), R.ErrorSharePointMissingSiteTitle))
                return;

            if(!Validate(txtTemplateType, !String.IsNullOrEmpty(txtTemplateType.Text), R.ErrorSharePointMissingSiteTemplateType))
                return;

            if(!Validate(txtUrl, !String.IsNullOrEmpty(txtUrl.Text), R.ErrorSharePointMissingSiteUrl))
                return;

            // The language is read from the combo box's Text, so an empty selection text fails
            // here.
            if (!Validate(cmbLanguage, !String.IsNullOrEmpty(cmbLanguage.Text), R.ErrorSharePointMissingSiteLanguage))
                return;

            //Evaluate session control validate
            if(!sessionCtrl.Validate())
            {
                sessionCtrl.expSession.IsExpanded = true;
                return;
            }

            args.IsValid = true;
        }

        #endregion

        #region Load / Save

        private void CreateSiteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            sessionCtrl.Save();
        }

        private void CreateSiteEditor_ActivityChanged(object sender, ActivityChangedEventArgs  args)
        {
            sessionCtrl.Load();
            expSite.IsExpanded = true;
        }

        #endregion

        /// <summary>
        /// The dialog's owner is ActionWindow. Any exception while building or showing it is shown
        /// in a message box, and the click is marked handled in finally whether or not it failed.
        /// </summary>
        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                SharePointTitlesBrowser browser = new SharePointTitlesBrowser(this, SharePointObject.Site);
                browser.Owner = ActionWindow;
                browser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                browser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                browser.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                args.Handled = true;
            }
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // The path returned by the browser becomes the template type value, which the
            // validation above then treats as filled.
            txtTemplateType.Text = documentPath;
        }
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }
    }
}
