/*
 * Lets the user pick a SharePoint list, library, site template or workflow by name, in a window
 * that also manages saved connections. Each connection is a subkey, named by its site, under a
 * per-user registry path. The subkey holds an encrypted markup string in "Tagline", which is
 * decrypted and loaded into the host control's binder to connect or edit, and re-encrypted on
 * save. Connecting builds a client chosen by server version, fetches items for ObjType into Titles
 * and copies them into a sorted collection shown in the list view. Select sends the chosen name,
 * plus columns for list items and files, through events; window size is read from the registry at
 * start and written back on closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Client;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Core;
using BelveNex.Plugins.SharePoint.Datasets;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SharePoint;
using BelveNex.Utilities.v11;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for SharePointTitlesBrowser.xaml
    /// </summary>
    public partial class SharePointTitlesBrowser : Window
    {
        /// <summary>
        /// Nothing in this class closes the window; Cancel and a successful selection only raise
        /// this event, with the window as sender.
        /// </summary>
        public delegate void SharePointBrowserCancel(object sender);
        public event SharePointBrowserCancel sharePointBrowserCancel;
        /// <summary>
        /// Receives the Name of the single selected item.
        /// </summary>
        public delegate void SharePointBrowserHandler(string documentPath);
        public event SharePointBrowserHandler sharePointBrowserHandler;
        /// <summary>
        /// Receives the columns of the selected list or library, raised before the name event and
        /// only when ObjType is ListItems or Files.
        /// </summary>
        public delegate void SharePointBrowserItemsHandler(List<FieldConstruct> listitems);
        public event SharePointBrowserItemsHandler sharePointBrowserItemsHandler;
        public bool ShowAllFiles { get; set; }
        private ActivityPropertyPane ActivityPane { get; set; }
        /// <summary>
        /// Backing store for the list view, shown through a CollectionViewSource sorted by Name, so
        /// the display order can differ from insertion order.
        /// </summary>
        private ObservableCollection<ItemConstruct> SharePointCollection = new ObservableCollection<ItemConstruct>();
        /// <summary>
        /// Items fetched by the last connect attempt; reset to an empty list at each attempt and
        /// null before the first one.
        /// </summary>
        private List<ItemConstruct> Titles { get; set; }
        /// <summary>
        /// Site name of the connection being edited, so SaveSharePointTagline can remove the old
        /// registry subkey on a rename; null for a new connection.
        /// </summary>
        private string OldName { get; set; }

        /// <summary>
        /// Decides which kind of item GetConstructs fetches and whether Select also sends columns.
        /// </summary>
        public SharePointObject ObjType { get; set; }
        /// <summary>
        /// Read only for Workflow: empty or whitespace asks for site workflows, otherwise for the
        /// workflows of this list.
        /// </summary>
        public string ListTitle { get; set; }
        /// <summary>
        /// Set on connect and cleared on disconnect; GetFields and GetConstructs use it, so they
        /// must run after a successful connect.
        /// </summary>
        private ISharePoint sharePointClient { get; set; }

        /// <summary>
        /// Init runs before ActivityPane and ObjType are assigned, so Init may not read either of
        /// them; the pane reaches ServerHostControl last.
        /// </summary>
        public SharePointTitlesBrowser(ActivityPropertyPane activityPane, SharePointObject objtype)
        {
            InitializeComponent();
            Init(activityPane);
            ActivityPane = activityPane;
            ObjType = objtype;

            ServerHostControl.ActivePane = ActivityPane;
        }

        private void Init(ActivityPropertyPane activityPane)
        {

            // The binding's source is the view source, so the list view shows its sorted view, and
            // a later SelectedIndex of 0 means the first item by Name.
            CollectionViewSource itemCollectionViewSource = new CollectionViewSource { Source = SharePointCollection };
            Binding binding = new Binding { Source = itemCollectionViewSource };
            BindingOperations.SetBinding(sharepointLibraryORList, ListView.ItemsSourceProperty, binding);
            itemCollectionViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // The list stays disabled until a connection is opened.
            listViewPanel.IsEnabled = false;

            // Setting index 0 fires cboConnections_SelectionChanged, which enables Edit and
            // Delete.
            GetSiteNames();
            if (cboConnections.Items.Count > 0)
            {
                cboConnections.SelectedIndex = 0;
            }
            SetHeightAndWidth();

            // Override UI for Browser
            ServerHostControl.InitBrowserMode();
        }

        /// <summary>
        /// Writes the current Height and Width as values under the connections key, opened writable
        /// or created when missing; it runs when the window closes.
        /// </summary>
        private void GetHeightAndWidth()
        {
            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath(), true);
            if (uiKey == null)
            {
                uiKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }

            uiKey.SetValue("Height", Height);
            uiKey.SetValue("Width", Width);
            uiKey.Close();
        }

        private void SetHeightAndWidth()
        {
            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            if (uiKey == null)
            {
                uiKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }

            var heightValue = uiKey.GetValue("Height");
            var widthValue = uiKey.GetValue("Width");
            uiKey.Close();
            if (heightValue != null && widthValue != null)
            {
                var height = Convert.ToDouble(heightValue.ToString());
                var width = Convert.ToDouble(widthValue.ToString());

                Height = height;
                Width = width;
            }
        }
        /// <summary>
        /// Each subkey under the connections key is one saved connection, and its name is what the
        /// combo box shows and what later key paths append.
        /// </summary>
        private void GetSiteNames()
        {
            cboConnections.Items.Clear();
            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            if (uiKey == null)
            {
                uiKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath());
            }

            string[] keyNames = uiKey.GetSubKeyNames();
            uiKey.Close();

            foreach (string keyName in keyNames)
            {
                cboConnections.Items.Add(keyName);
            }
        }

        private void SendSharePointBrowserData(string documentUrl)
        {
            if (sharePointBrowserHandler != null)
            {
                sharePointBrowserHandler(documentUrl);
            }
        }

        private void SendListItems(List<FieldConstruct> items)
        {
            if (sharePointBrowserItemsHandler != null)
            {
                sharePointBrowserItemsHandler(items);
            }
        }

        /// <summary>
        /// Needs exactly one selected item; otherwise it shows a message and the window stays open.
        /// Any exception is shown in a message box.
        /// </summary>
        private void SharePointBrowserData()
        {
            try
            {
                if (sharepointLibraryORList.SelectedItems.Count == 1)
                {
                    var item = sharepointLibraryORList.SelectedItems[0] as ItemConstruct;
                    SendSharePointBrowserData(item.Name);

                    //Close Browser
                    if (sharePointBrowserCancel != null)
                    {
                        sharePointBrowserCancel(this);
                    }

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

        /// <summary>
        /// Copies each title into a new ItemConstruct carrying only Name and Description. It then
        /// selects the first row of the sorted view, which in turn enables Select.
        /// </summary>
        private void GetSharePointLists()
        {
            // The previous items go first, so an empty result shows an empty list.
            SharePointCollection.Clear();
            if (Titles.Count > 0)
            {
                foreach (ItemConstruct title in Titles)
                {
                    ItemConstruct item = new ItemConstruct
                    {
                        Name = title.Name,
                        Description = title.Description
                    };
                    SharePointCollection.Add(item);
                }
                sharepointLibraryORList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the Tagline of the connection named by the combo text. A missing key is created,
        /// so an unknown connection yields an empty string, not an error, and only non-blank values
        /// are decrypted.
        /// </summary>
        private string GetSharePointTagline()
        {
            string tagline;

            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            if (uiKey == null)
            {
                uiKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            }

            if (uiKey.GetValue("Tagline") != null) tagline = (string)uiKey.GetValue("Tagline");
            else tagline = string.Empty;
            uiKey.Close();
            if (!string.IsNullOrWhiteSpace(tagline)) tagline = ActivityPane.Decrypt(tagline);

            return tagline;
        }

        /// <summary>
        /// The key is named by the site name text box, not the combo. If no key exists for that
        /// name and OldName holds a different one, the edited entry was renamed: editing "A" into
        /// "B" finds no key B, deletes A and creates B.
        /// </summary>
        private void SaveSharePointTagline(string tagline)
        {
            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + ServerHostControl.txtSharePointSiteName.Text, true);
            if (uiKey == null)
            {
                if (OldName != ServerHostControl.txtSharePointSiteName.Text && OldName != null) Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(InfoManager.GetSharePointConnectionRegistryPath() + OldName);
                uiKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(InfoManager.GetSharePointConnectionRegistryPath() + ServerHostControl.txtSharePointSiteName.Text);
            }

            // Blank taglines are stored unencrypted, matching GetSharePointTagline, which skips
            // decryption for blank values.
            if (!string.IsNullOrWhiteSpace(tagline)) tagline = ActivityPane.Encrypt(tagline);
            uiKey.SetValue("Tagline", tagline);
            uiKey.Close();
        }

        private void ChangeColumnState(bool enabled)
        {
            newColumn.IsEnabled = enabled;
            editColumn.IsEnabled = enabled;
            deleteColumn.IsEnabled = enabled;
        }

        /// <summary>
        /// Tab 1 is the connection editor; tabctrlFill_SelectionChanged disables spTopLeft while it
        /// is shown.
        /// </summary>
        private void ChangeTabView()
        {
            ChangeColumnState(false);
            saveButtonPanel.Visibility = Visibility.Visible;
            tabctrlFill.SelectedIndex = 1;
        }

        private void ClearPasswordFields()
        {
            ServerHostControl.txtPassword.Password = string.Empty;
            ServerHostControl.txtOnlinePassword.Password = string.Empty;
            ServerHostControl.txtClientSecret.Password = string.Empty;
            ServerHostControl.txtAADCertificatePassword.Password = string.Empty;
            ServerHostControl.txtPassword.Password = string.Empty;
            ServerHostControl.txtProxyPassword.Password = string.Empty;
        }

        /// <summary>
        /// Starting values for a new connection, applied to the fresh binder that btnNew_Click has
        /// just created.
        /// </summary>
        private void SetDefaults()
        {
            ServerHostControl.Binder.Timeout = "600";
            ServerHostControl.Binder.ProxyPort = "808";
            ServerHostControl.Binder.ServerVersion = ServerType.SharePoint2010;
        }

        /// <summary>
        /// Saves the window size on every close, whatever started it.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            GetHeightAndWidth();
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

        /// <summary>
        /// Locks the connection controls, loads the stored markup into a new browser-mode binder
        /// and builds the client. SharePoint 2007 servers get a WebServiceClient and all other
        /// versions an ObjectModelClient. The session is validated before any items are fetched.
        /// </summary>
        private void lnkConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (!string.IsNullOrEmpty(cboConnections.Text))
                {
                    txtConnect.Visibility = Visibility.Collapsed;
                    btnNew.IsEnabled = false;
                    btnEdit.IsEnabled = false;
                    btnDelete.IsEnabled = false;
                    listViewPanel.IsEnabled = true;
                    cboConnections.IsEnabled = false;
                    // With no stored tagline nothing is fetched, and the list shows empty.
                    Titles = new List<ItemConstruct>();
                    string tagline = GetSharePointTagline();
                    if (!string.IsNullOrEmpty(tagline))
                    {
                        AmlParam createParam = AmPluginComponent.CreateParam(tagline);
                        ServerHostControl.Binder = new CreateSessionBinder() { BrowserMode = true };
                        ServerHostControl.Binder.Load(createParam, ActivityPane);
                        ServerHostControl.Load();
                        ServerConstruct server = ServerHostControl.GetSharePointServer();
                        sharePointClient = (server.Version != ServerType.SharePoint2007) ? new ObjectModelClient(server) : (ISharePoint)new WebServiceClient(server);
                        sharePointClient.ValidateSessionAuthentication();
                        Titles = GetConstructs(ObjType, ListTitle);
                    }
                    // Runs even when no tagline was found, which leaves the list empty.
                    GetSharePointLists();
                    txtDisconnect.Visibility = Visibility.Visible;
                }
                else
                {
                    MessageBox.Show(R.MsgSelectConnection);
                }
            }
            catch (Exception ex)
            {
                // A failure while loading, validating or fetching puts the controls back in the
                // disconnected state before the message; the finally block restores the cursor.
                lnkDisconnect_Click(null, null);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

        }

        /// <summary>
        /// Also called with null arguments from the connect error path. Only the controls are reset
        /// and the client dropped, so the list keeps its items but stays disabled.
        /// </summary>
        private void lnkDisconnect_Click(object sender, RoutedEventArgs e)
        {
            //Reset to the beginning
            sharePointClient = null;
            btnNew.IsEnabled = true;
            btnEdit.IsEnabled = true;
            btnDelete.IsEnabled = true;
            cboConnections.IsEnabled = true;
            txtDisconnect.Visibility = Visibility.Collapsed;
            txtConnect.Visibility = Visibility.Visible;
            listViewPanel.IsEnabled = false;
        }

        private void tabctrlFill_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tabctrlFill.SelectedIndex == 1)
            {
                spTopLeft.IsEnabled = false;
            }
            else
            {
                spTopLeft.IsEnabled = true;
            }
        }

        /// <summary>
        /// Select is enabled only when exactly one item is selected, which btnSelect_Click relies
        /// on when it reads SelectedItems[0].
        /// </summary>
        private void sharepointLibraryORList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            btnSelect.IsEnabled = (sharepointLibraryORList.SelectedItems.Count == 1);
        }

        private void GridViewColumnHeader_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true; // disable the double-click convert to icon handling.
        }

        /// <summary>
        /// With OldName null, a later save of this new connection never deletes an existing key.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            OldName = null;
            ServerHostControl.Binder = new CreateSessionBinder() { BrowserMode = true };
            ClearPasswordFields();
            SetDefaults();
            ChangeTabView();
        }

        /// <summary>
        /// Loads the stored connection into the editor and records its site name in OldName for
        /// rename handling. With no stored tagline, the editor opens with whatever binder it
        /// already holds.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            string tagline = GetSharePointTagline();
            if (!string.IsNullOrEmpty(tagline))
            {
                AmlParam readParam = AmPluginComponent.CreateParam(tagline);
                ServerHostControl.Binder = new CreateSessionBinder() { BrowserMode = true };
                ServerHostControl.Binder.Load(readParam, ActivityPane);
                ServerHostControl.Load();
                OldName = ServerHostControl.Binder.SiteName;
            }
            ChangeTabView();
        }

        /// <summary>
        /// Removes the connection's whole subkey tree when it exists, then reloads the names and
        /// selects the first one if any remain.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            var uiKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            if (uiKey != null)
            {
                uiKey.Close();
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(InfoManager.GetSharePointConnectionRegistryPath() + cboConnections.Text);
            }
            GetSiteNames();
            if (cboConnections.Items.Count > 0)
            {
                cboConnections.SelectedIndex = 0;
            }
            OldName = null;
        }

        /// <summary>
        /// Saves only when the host control validates. The binder writes its settings into a
        /// parameter created from ActivityPane.Info, and that parameter's Markup becomes the
        /// encrypted Tagline. The editor then closes, the names reload and the saved site is
        /// reselected by name when it is present.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (ServerHostControl.Validate())
            {
                AmlParam saveParam = AmPluginComponent.CreateParam(ActivityPane.Info);
                ServerHostControl.Save();
                ServerHostControl.Binder.Save(saveParam, ActivityPane);
                SaveSharePointTagline(saveParam.Markup);
                ChangeColumnState(true);
                tabctrlFill.SelectedIndex = 0;
                GetSiteNames();
                if (cboConnections.Items.Count > 0)
                {
                    int index = cboConnections.Items.IndexOf(ServerHostControl.txtSharePointSiteName.Text);
                    if (index >= 0)
                    {
                        cboConnections.SelectedIndex = index;
                    }
                }
                OldName = null;
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            ChangeColumnState(true);
            tabctrlFill.SelectedIndex = 0;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (sharePointBrowserCancel != null)
            {
                sharePointBrowserCancel(this);
            }
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // For ListItems and Files, the chosen list's or library's columns go out through
            // sharePointBrowserItemsHandler first. The name follows in SharePointBrowserData,
            // which also raises the close event.
            if (ObjType == SharePointObject.ListItems || ObjType == SharePointObject.Files)
            {
                ItemConstruct item = sharepointLibraryORList.SelectedItems[0] as ItemConstruct;
                List<FieldConstruct> items = GetFields(item.Name);
                SendListItems(items);
            }
            SharePointBrowserData();
            // The cursor also returns to an arrow when SharePointBrowserData showed a message
            // instead of selecting.
            Cursor = Cursors.Arrow;
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            ActivityPane.DisplayBrowserHelp(4002004);
        }

        /// <summary>
        /// Returns the columns of the named list, or an empty list after showing the error.
        /// </summary>
        private List<FieldConstruct> GetFields(string listTitle)
        {
            var fields = new List<FieldConstruct>();
            try
            {
                fields = sharePointClient.GetListColumns(listTitle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fields;
        }

        /// <summary>
        /// List and ListItems both request non-library constructs; Library and Files request
        /// libraries. Any other object type, or an error, gives an empty list.
        /// </summary>
        private List<ItemConstruct> GetConstructs(SharePointObject objectType, string listTitle)
        {
            var titles = new List<ItemConstruct>();
            try
            {
                if (objectType == SharePointObject.List || objectType == SharePointObject.ListItems)       
                    titles = sharePointClient.GetConstructs(false);
                else if (objectType == SharePointObject.Library || objectType == SharePointObject.Files)
                    titles = sharePointClient.GetConstructs(true);
                else if (objectType == SharePointObject.Site)
                    titles = sharePointClient.GetSiteTemplateConstruct();
                else if (objectType == SharePointObject.Workflow)
                {
                    List<WorkflowDataset> workflowData = new List<WorkflowDataset>();
                    if (string.IsNullOrWhiteSpace(listTitle))
                        workflowData = sharePointClient.GetWorkflows(WorkflowType.Site, string.Empty);
                    else
                        workflowData = sharePointClient.GetWorkflows(WorkflowType.List, listTitle);
                    // Workflows are reduced to Name and Description items so they display the same
                    // way as the other kinds.
                    foreach (var w in workflowData)
                    {
                        var title = new ItemConstruct();
                        title.Name = w.Name;
                        title.Description = w.Description;
                        titles.Add(title);
                    }                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return titles;
        }

    }
}
