using BelveNex.Plugins.SharePoint.Client;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Core;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.UI.WPF;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BelveNex.Utilities.v11;
using BelveNex.Resources.Plugins.SharePoint;
using R = BelveNex.Resources.Plugins.SharePoint.R;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    //https://msdn.microsoft.com/en-us/library/bb613570(v=office.12).aspx
    public partial class SharePointBrowser : Window
    {
        #region Constants

        private const string AllFiles = "All Files(*.*)";

        #endregion

        #region Delegates

        public delegate void SharePointBrowserHandler(string documentPath);

        public delegate void SharePointBrowserCancel(object sender);

        #endregion

        #region Events

        public event SharePointBrowserHandler sharePointBrowserHandler;

        public event SharePointBrowserCancel sharePointBrowserCancel;

        #endregion

        #region Properties

        private string OldName { get; set; }

        public bool ShowAllFiles { get; set; }

        private ActivityPropertyPane ActivityPane { get; set; }

        private ISharePoint sharePointClient { get; set; }

        #endregion

        #region Fields

        private ObservableCollection<ItemConstruct> SharePointDataCollection = new ObservableCollection<ItemConstruct>();

        private Stack folderStack = new Stack();

        #endregion

        public SharePointBrowser(ActivityPropertyPane activityPane)
        {
            InitializeComponent();

            Init(activityPane);
            ActivityPane = activityPane;
            this.ServerHostControl.ActivePane = ActivityPane;
        }

        #region Private Methods

        private void Init(ActivityPropertyPane activityPane)
        {
            // The list binds to a view over the collection rather than the collection itself, so
            // the sort order applies without reordering the data.
            CollectionViewSource collectionView = new CollectionViewSource();
            collectionView.Source = SharePointDataCollection;
            Binding b = new Binding();
            b.Source = collectionView;
            BindingOperations.SetBinding(sharepointItemList, SortableListView.ItemsSourceProperty, b);

            // Sorting by Type first groups entries by their numeric type before Name, so the -1
            // "All Files" row comes first. These sort descriptions apply to the view, not the
            // underlying collection.
            collectionView.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
            collectionView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            //this is disabled until connect is pressed.
            listViewPanel.IsEnabled = false;

            //Get sharepoint site names from registry
            GetSiteNames();

            // Selecting the first saved connection enables Edit and Delete through the selection
            // handler.
            if (cboConnections.Items.Count > 0)
            {
                cboConnections.SelectedIndex = 0;
            }

            SetHeightAndWidth();

            //set server host controls to browser mode.
            this.ServerHostControl.InitBrowserMode();
        }

        private void GetHeightAndWidth()
        {
            // The key is opened writable so the window size can be stored on close; it is created
            // if it is missing.
            var subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath(), true);

            if (subKey == null)
            {
                subKey = Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }
            subKey.SetValue("Height", this.Height);
            subKey.SetValue("Width", this.Width);
            subKey.Close();
        }

        private void SetHeightAndWidth()
        {
            var subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath());

            if (subKey == null)
            {
                subKey = Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }

            object h = subKey.GetValue("Height");
            object w = subKey.GetValue("Width");
            subKey.Close();

            // The stored size is applied only when both values exist. The values are read as
            // strings and converted, so the result depends on the current culture's number format.
            if (h != null && w != null)
            {
                double height = Convert.ToDouble(h.ToString());
                double width = Convert.ToDouble(w.ToString());

                this.Height = height;
                this.Width = width;
            }
        }

        private void GetSiteNames()
        {
            cboConnections.Items.Clear();

            RegistryKey subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath());

            if (subKey == null)
            {
                subKey = Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }

            foreach (string name in subKey.GetSubKeyNames())
            {
                cboConnections.Items.Add(name);
            }
            subKey.Close();
        }

        /// <summary>
        /// Calls the delegate to update the value of SharePoint file name in CreateDocumentForm
        /// </summary>
        public void SendSharePointBrowserData(string documentUrl)
        {
            sharePointBrowserHandler?.Invoke(documentUrl);
        }

        private void SharePointBrowserData()
        {
            try
            {
                if (sharepointItemList.SelectedItems.Count == 1)
                {
                    ItemConstruct Item = sharepointItemList.SelectedItems[0] as ItemConstruct;
                    string documentPath = string.Empty;

                    // The entry built in GetSharePointDocumentsList stands for every file.
                    if (Item.Name.Equals(AllFiles))
                    {
                        documentPath = string.Format("{0}{1}*.*", txtCurrentDirectory.Text, System.IO.Path.AltDirectorySeparatorChar);
                    }
                    else
                    {
                        documentPath = Item.Path;
                    }

                    SendSharePointBrowserData(documentPath);

                    //close the window.
                    sharePointBrowserCancel?.Invoke(this);
                }
                else
                {
                    MessageBox.Show(R.MsgSelectFile, Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void GetSharePointDocumentsList()
        {
            // Earlier rows are cleared first, so they never stay beside the fetched items.
            SharePointDataCollection.Clear();
            if (cmbDocLibraryTitle.Items.Count > 0)
            {
                if (ShowAllFiles)
                {
                    var all = new ItemConstruct();
                    // SharePointBrowserData recognises the entry by this name. Type -1 sorts it
                    // ahead of real items under the Type-then-Name sort.
                    all.Name = AllFiles;
                    all.Type = -1;
                    all.Size = -1;
                    SharePointDataCollection.Add(all);
                }
            }

            // A null title and an empty directory are passed through unchanged. The client decides
            // what they mean, and GetItems turns any failure into a message and an empty list;
            // with no client (no stored connection data) the list is empty.
            string title = cmbDocLibraryTitle.SelectedValue as string;

            List<ItemConstruct> dataList = GetItems(title, txtCurrentDirectory.Text);
            foreach (ItemConstruct item in dataList)
            {
                SharePointDataCollection.Add(item);
            }
        }

        private string GetSharePointTagline()
        {
            string tagline;

            // This path is built from the text shown in the combo box, so it must match a subkey
            // name produced by GetSiteNames. A missing key is created empty rather than treated as
            // an error.
            var subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);

            if (subKey == null)
            {
                subKey = Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            }

            if (subKey.GetValue("Tagline") != null)
                tagline = (string)subKey.GetValue("Tagline");
            else
                tagline = string.Empty;
            subKey.Close();
            // Only non-blank values are decrypted; a missing value comes back as an empty string
            // and callers skip loading.
            if (!string.IsNullOrWhiteSpace(tagline))
                tagline = ActivityPane.Decrypt(tagline);

            return tagline;
        }

        private void SaveSharePointTagline(string tagline)
        {
            // The key is looked up under the name now typed in the form. For a rename, that key
            // does not exist yet, so the branch below runs.
            var subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + this.ServerHostControl.txtSharePointSiteName.Text, true);

            if (subKey == null)
            {
                // When an edited connection was renamed, the key under the old name is removed
                // before one is created under the new name. DeleteSubKey throws if the old key
                // still has subkeys.
                if (OldName != this.ServerHostControl.txtSharePointSiteName.Text && OldName != null)
                    Registry.CurrentUser.DeleteSubKey(InfoManager.GetSharePointConnectionRegistryPath() + OldName);

                subKey = Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath() + this.ServerHostControl.txtSharePointSiteName.Text);
            }

            // Empty or whitespace taglines are stored as they are, which matches
            // GetSharePointTagline decrypting only non-blank values.
            if (!string.IsNullOrWhiteSpace(tagline))
                tagline = ActivityPane.Encrypt(tagline);

            subKey.SetValue("Tagline", tagline);
            subKey.Close();
        }

        //You will enable or disable the sharepoint site connection new, edit, delete button,
        //when the user clicks edit, new, save or back buttons
        private void ChangeColumnState(bool enabled)
        {
            // These are the grid columns holding New, Edit and Delete. Disabling a column element,
            // rather than each button, is how this method turns them off as a group.
            newColumn.IsEnabled = enabled;
            editColumn.IsEnabled = enabled;
            deleteColumn.IsEnabled = enabled;
        }

        //You want to change the tab control view when the user clicks edit,new or back buttons
        private void ChangeTabView()
        {
            //disable the navigation column buttons
            ChangeColumnState(false);

            //show the save/back/help/select/cancel button
            saveButtonPanel.Visibility = Visibility.Visible;

            //gotta start somewhere 
            tabctrlFill.SelectedIndex = 1;
        }

        //changes all password fields to blank
        private void ClearPasswordFields()
        {
            this.ServerHostControl.txtPassword.Password = string.Empty;
            this.ServerHostControl.txtOnlinePassword.Password = string.Empty;
            this.ServerHostControl.txtClientSecret.Password = string.Empty;
            this.ServerHostControl.txtAADCertificatePassword.Password = string.Empty;
            this.ServerHostControl.txtPassword.Password = string.Empty;
            this.ServerHostControl.txtProxyPassword.Password = string.Empty;
        }

        private void SetDefaults()
        {
            // These defaults are applied to a new binder before the Connection tab is shown.
            this.ServerHostControl.Binder.Timeout = "600";
            this.ServerHostControl.Binder.ProxyPort = "808";
            this.ServerHostControl.Binder.ServerVersion = ServerType.SharePointOnline;
        }

        #endregion

        #region Window Events

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GetHeightAndWidth();
        }

        private void sharepointItemList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Select is enabled only for exactly one item, which matches the check in
            // SharePointBrowserData.
            btnSelect.IsEnabled = sharepointItemList.SelectedItems.Count == 1;
        }

        private void sharepointItemList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sharepointItemList.SelectedItems.Count > 0)
            {
                ItemConstruct Item = sharepointItemList.SelectedItems[0] as ItemConstruct;

                // 1 - Navigate into the folder on a double click
                if (Item.Type == 1)
                {
                    // Pushing the path before showing it keeps the top of the stack equal to the
                    // current directory, which the Up handler relies on.
                    folderStack.Push(Item.Path);
                    txtCurrentDirectory.Text = Item.Path;
                    GetSharePointDocumentsList();
                }
                // 2 - Double-click on a file selects it
                else
                {
                    SharePointBrowserData();
                }
            }
        }

        private void cboConnections_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboConnections.SelectedIndex > -1)
            {
                btnEdit.IsEnabled = true;
                btnDelete.IsEnabled = true;
            }
            else
            {
                btnEdit.IsEnabled = false;
                btnDelete.IsEnabled = false;
            }
        }

        private void lnkConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (!string.IsNullOrEmpty(cboConnections.Text))
                {
                    //select the list tab on the connection click.
                    tabListView.IsSelected = true;

                    //swap visibility of connect/disconnect text
                    txtConnect.Visibility = Visibility.Collapsed;

                    //disable the new,edit and delete options
                    btnNew.IsEnabled = false;
                    btnEdit.IsEnabled = false;
                    btnDelete.IsEnabled = false;

                    //enable the list view and disable the select site box
                    listViewPanel.IsEnabled = true;
                    cboConnections.IsEnabled = false;

                    // The libraries of an earlier connection go, so none stay listed without data.
                    cmbDocLibraryTitle.ItemsSource = null;
                    string tagline = GetSharePointTagline();

                    // With no stored tagline, no binder or client is created.
                    if (!string.IsNullOrEmpty(tagline))
                    {
                        AmlParam param = AmPluginComponent.CreateParam(tagline);

                        //CreateSessionBinder is used here because it allows for new, edit and delete options
                        this.ServerHostControl.Binder = new CreateSessionBinder();
                        this.ServerHostControl.Binder.BrowserMode = true;
                        this.ServerHostControl.Binder.Load(param, ActivityPane);

                        this.ServerHostControl.Load();



                        //Create a SharePoint Client
                        ServerConstruct sharePointServer = this.ServerHostControl.GetSharePointServer();
                        // The web-service client is used only for SharePoint 2007; every other
                        // server version uses the object-model client.
                        sharePointClient = sharePointServer.Version != ServerType.SharePoint2007 ? new ObjectModelClient(sharePointServer) : (ISharePoint)new WebServiceClient(sharePointServer);

                        // Authentication is checked before any library is listed. A failure here
                        // is handled by the catch block, which disconnects and shows the message.
                        sharePointClient.ValidateSessionAuthentication();

                        cmbDocLibraryTitle.ItemsSource = GetTitles(SharePointObject.Library);

                        if (cmbDocLibraryTitle.Items.Count > 0)
                            cmbDocLibraryTitle.SelectedIndex = 0;

                    }

                    //load the document list view
                    GetSharePointDocumentsList();

                    txtDisconnect.Visibility = Visibility.Visible;
                }
                else
                {
                    MessageBox.Show(R.MsgSelectConnection);
                }
            }
            catch (Exception ex)
            {
                // Calling the disconnect handler puts the buttons, combo box and list back into
                // their disconnected state after a partial connect. It is called with null
                // arguments, which it never reads.
                lnkDisconnect_Click(null, null);

                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The wait cursor is always cleared, including after a failed connect.
                Mouse.OverrideCursor = null;
            }
        }

        private void lnkDisconnect_Click(object sender, RoutedEventArgs e)
        {
            //reset the client to null
            sharePointClient = null;

            //enable the new, edit and delete buttons from the connection tab
            btnNew.IsEnabled = true;
            btnEdit.IsEnabled = true;
            btnDelete.IsEnabled = true;

            //make Select a Site active again.
            cboConnections.IsEnabled = true;

            //text visibility
            txtDisconnect.Visibility = Visibility.Collapsed;
            txtConnect.Visibility = Visibility.Visible;

            //disable the list view
            listViewPanel.IsEnabled = false;
        }

        private void tabctrlFill_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While the Connection tab is open, the site picker and the connect links are
            // disabled, so no connection can be made during an edit.
            if (tabctrlFill.SelectedIndex == 1)
            {
                spTopLeft.IsEnabled = false;
            }
            else
            {
                spTopLeft.IsEnabled = true;
            }
        }

        #endregion

        #region Button Events

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // A new connection has no previous name, so saving must not delete any existing key.
            OldName = null;
            //create a new binder
            this.ServerHostControl.Binder = new CreateSessionBinder();
            this.ServerHostControl.Binder.BrowserMode = true;

            ClearPasswordFields();
            SetDefaults();

            //change the tab display to the server connections tab
            ChangeTabView();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            string tagline = GetSharePointTagline();

            if (!string.IsNullOrEmpty(tagline))
            {
                AmlParam param = AmPluginComponent.CreateParam(tagline);
                this.ServerHostControl.Binder = new CreateSessionBinder();
                this.ServerHostControl.Binder.BrowserMode = true;
                this.ServerHostControl.Binder.Load(param, ActivityPane);

                this.ServerHostControl.Load();
                // Remembering the loaded name lets a save under a changed name remove the old
                // registry key.
                OldName = this.ServerHostControl.Binder.SiteName;
            }

            //change the tab display to the server connections tab
            ChangeTabView();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {

            var subKey = Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);

            if (subKey != null)
            {
                subKey.Close();
                // The whole tree is removed, including any values and subkeys beneath the
                // connection.
                Registry.CurrentUser.DeleteSubKeyTree(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            }

            //Get sharepoint site names from registry
            GetSiteNames();

            if (cboConnections.Items.Count > 0)
            {
                cboConnections.SelectedIndex = 0;
            }

            OldName = null;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written, and the form stays open, unless the host control accepts its
            // fields.
            if (this.ServerHostControl.Validate())
            {
                // The markup is built from the pane's current Info, and the binder writes the form
                // values into it. That markup is then encrypted and stored as the connection's
                // tagline.
                AmlParam subParam = AmPluginComponent.CreateParam(ActivityPane.Info);
                this.ServerHostControl.Save();
                this.ServerHostControl.Binder.Save(subParam, ActivityPane);
                SaveSharePointTagline(subParam.Markup);

                //change the column buttons back to the enabled state
                ChangeColumnState(true);

                //change the tab view back to the select a site tab
                tabctrlFill.SelectedIndex = 0;

                //refresh the list of sites
                GetSiteNames();

                //this section of code will try to find the site in the list and mark it as selected
                //if there are entries in the list, we will look up the index
                //of the item and select it.
                if (cboConnections.Items.Count > 0)
                {
                    //gets index of matching string
                    int index = cboConnections.Items.IndexOf(this.ServerHostControl.txtSharePointSiteName.Text);

                    //check to see if index is found
                    if (index >= 0)
                    {
                        //mark site as selected
                        cboConnections.SelectedIndex = index;
                    }
                }

                // Clearing OldName stops a later save from deleting a key that belongs to another
                // connection.
                OldName = null;
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            //change the column buttons back to the enabled state
            ChangeColumnState(true);

            //change the tab view back to the select a site tab
            tabctrlFill.SelectedIndex = 0;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            sharePointBrowserCancel?.Invoke(this);
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            SharePointBrowserData();
        }

        private void btnUpOneFolder_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtCurrentDirectory.Text))
            {
                if (cmbDocLibraryTitle.Items.Count > 0)
                {
                    if (folderStack.Count > 0)
                    {
                        string folderName = folderStack.Pop() as string;

                        // The stack holds every folder entered, including the one shown, so the
                        // top usually equals the current directory. When it does, the parent is the
                        // next entry, which stays on the stack as the folder now shown; otherwise
                        // the popped entry is itself the parent.
                        if (txtCurrentDirectory.Text.Equals(folderName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // With no entry left, an empty directory means the library root.
                            if (folderStack.Count > 0)
                                txtCurrentDirectory.Text = folderStack.Peek() as string;
                            else
                                txtCurrentDirectory.Text = string.Empty;
                        }
                        else
                            txtCurrentDirectory.Text = folderName;
                    }
                    else
                        txtCurrentDirectory.Text = string.Empty;

                    GetSharePointDocumentsList();
                }
            }
        }

        private void cmbDocLibraryTitle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbDocLibraryTitle.Items.Count > 0)
            {
                // Switching libraries discards the folder history, because those paths belong to
                // the previous library.
                folderStack.Clear();

                txtCurrentDirectory.Text = string.Empty;
                GetSharePointDocumentsList();
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            ActivityPane.DisplayBrowserHelp(4002004);
        }

        #endregion

        #region SharePointClient Controller Methods

        /// <summary>
        /// Get the items to display in the browser.
        /// </summary>
        /// <param name="library">Document Library</param>
        /// <param name="subfolderPath">Subfolder to root URL of library.</param>
        /// <returns></returns>
        private List<ItemConstruct> GetItems(string library, string subfolderPath)
        {
            List<ItemConstruct> items = new List<ItemConstruct>();

            try
            {
                if (sharePointClient != null)
                    items = sharePointClient.GetAllItems(library, subfolderPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return items;
        }

        /// <summary>
        /// Returns a list of titles by the object type.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        private List<string> GetTitles(SharePointObject objectType)
        {
            List<string> items = new List<string>();
            try
            {
                switch (objectType)
                {
                    case SharePointObject.List:
                        items = sharePointClient.GetListTitles(false);
                        break;
                    case SharePointObject.Library:
                        items = sharePointClient.GetListTitles(true);
                        break;
                    case SharePointObject.Site:
                        items = sharePointClient.GetSiteTemplates();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return items;
        }

        #endregion

    }
}
