/*
 * Edits a CreateFolderActivity in a property pane built from XAML that holds a session control, a
 * library title box, a folder box and an expander. The base pane raises three events that drive
 * it. Before the activity changes, the session settings are saved. After it changes, they are
 * loaded back and the expander is opened. On validation, the library title, the folder and then
 * the session control are checked in that order, stopping at the first failure. A browse button
 * opens a modal library picker, and the title chosen there is written into the library title box.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins;
using BelveNex.Plugins.Collections;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Activities.SharePoint;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.UI.Controls;

using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Activities.SharePoint
{
    /// <summary>
    /// Interaction logic for CreateFolderEditor.xaml
    /// </summary>

    [ActivityPresentation(Presents = typeof(CreateFolderActivity),
    AutowireBinder = true)]
    public partial class CreateFolderEditor : ActivityPropertyPane
    {
        public CreateFolderEditor()
        {
            // InitializeComponent creates the named XAML elements, so sessionCtrl exists only
            // after this call; the pane is handed to it before the event handlers below are
            // attached.
            InitializeComponent();
            sessionCtrl.ActivePane = this;
            ActivityChanged += new ActivityChangedEventHandler(CreateFolderEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(CreateFolderEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(CreateFolderEditor_ActivityValidating);
        }

        #region Properties

        /// <summary>
        /// Typed view of DataContext: the getter yields null when DataContext is unset or holds
        /// another type, and the setter replaces what the XAML bindings resolve against.
        /// </summary>
        public CreateFolderBinder Binder
        {
            get
            {
                return DataContext as CreateFolderBinder;
            }
            set
            {
                DataContext = value;
            }
        }
        private void CreateFolderEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so that each early return below leaves the activity rejected; only
            // a passing session check sets it to true.
            args.IsValid = false;

            // Null and empty text both fail; the library title is checked before the folder, so a
            // single attempt reports only the first missing field.
            if (!Validate(txtDocLibraryTitle, !string.IsNullOrEmpty(txtDocLibraryTitle.Text), R.ErrorSharePointMissingDocLibrary)) return;
            if (!Validate(txtFolder, !string.IsNullOrEmpty(txtFolder.Text), R.ErrorSharePointMissingFolder)) return;

            // Validating the common control
            if (!sessionCtrl.Validate())
            {
                // Opens the session expander so the failing session fields are visible; IsValid
                // stays false.
                sessionCtrl.expSession.IsExpanded = true;
            }
            else
                args.IsValid = true;
        }

        private void CreateFolderEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Stores the session control's values before the pane moves to another activity.
            sessionCtrl.Save();
        }

        private void CreateFolderEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Reloads session values for the activity now shown, then opens the expander.
            sessionCtrl.Load();
            expListItem.IsExpanded = true;
        }

        private void sharePointBrowser_sharePointBrowserHandler(string documentPath)
        {
            // Receives the value picked in the library browser and puts it in the library title
            // box.
            txtDocLibraryTitle.Text = documentPath;
        }

        /// <summary>
        /// Closes the browser that raised the cancel, which lets the blocked ShowDialog call in
        /// btnGo_Click return.
        /// </summary>
        private void sharePointBrowser_sharePointBrowserCancel(object sender)
        {
            (sender as SharePointTitlesBrowser).Close();
        }

        private void btnGo_Click(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Both callbacks are attached before ShowDialog because that call blocks until the
                // picker window closes.
                SharePointTitlesBrowser sharePointBrowser = new SharePointTitlesBrowser(this, SharePointObject.Library);
                sharePointBrowser.Owner = this.ActionWindow;
                sharePointBrowser.sharePointBrowserCancel += new SharePointTitlesBrowser.SharePointBrowserCancel(sharePointBrowser_sharePointBrowserCancel);
                sharePointBrowser.sharePointBrowserHandler += new SharePointTitlesBrowser.SharePointBrowserHandler(sharePointBrowser_sharePointBrowserHandler);
                sharePointBrowser.ShowDialog();


            }
            catch (Exception error)
            {
                // Errors from building or showing the picker are reported in a message box instead
                // of propagating.
                MessageBox.Show(error.Message);
            }
            finally
            {
                // Marks the click as handled whether the picker opened or failed.
                args.Handled = true;
            }
        }
        #endregion Properties
    }
}
