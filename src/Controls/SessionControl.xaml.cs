/*
 * A WPF control edits how a SharePoint action reaches its server: tab 0 holds host details (the
 * Utility provider) and tab 1 picks an existing session. Most fields bind through DataContext to
 * the binder, but password boxes are copied by hand. Load fills them and selects the stored tab,
 * Validate checks the visible fields through ActivePane, and Save writes the boxes back. When the
 * provider is Utility, the binder must be a CreateSessionBinder, since the cast results are used
 * without a null check. Switching tabs, by click or by the Alt+H and Alt+S shortcuts, keeps the
 * binder's ProviderType in step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins.SharePoint;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for SessionControl.xaml
    /// </summary>
    public partial class SessionControl : UserControl
    {
        /// <summary>
        /// Gets/Sets the binder for this control.
        /// </summary>
        public SessionControlBinder Binder { get { return this.DataContext as SessionControlBinder; } set { this.DataContext = value; } }

        /// <summary>
        /// Gets / Sets the activity property pane for this control.
        /// </summary>
        public ActivityPropertyPane ActivePane { get; set; }

        /// <summary>
        /// Shortcuts and initial focus wait for Loaded, because keyboard focus can only move to an
        /// element that is already in a live visual tree.
        /// </summary>
        public SessionControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SessionControl_Loaded);
        }

        /// <summary>
        /// Focusing the selected tab item lets keyboard users start on the current tab; the cast
        /// assumes the tab control's items are input elements such as TabItem.
        /// </summary>
        void SessionControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Both handlers are bound on this control, so the shortcuts work whenever keyboard
            // focus is anywhere inside it.
            AddKeyShortcuts( this, this.GoHostTab, this.GoSessionTab);
            Keyboard.Focus((IInputElement)this.sessionTab.SelectedItem);

        }

        /// <summary>
        /// Setting SelectedIndex raises SelectionChanged with sessionTab as its source, so this
        /// shortcut also switches the binder's ProviderType to Utility, exactly as a mouse click
        /// would.
        /// </summary>
        void GoHostTab(object sender, ExecutedRoutedEventArgs e)
        {
            this.sessionTab.SelectedIndex = 0;
            Keyboard.Focus((IInputElement)this.sessionTab.SelectedItem);
        }

        /// <summary>
        /// As with Alt+H, changing the index here also updates ProviderType through
        /// sessionTab_SelectionChanged, this time to the existing-session value.
        /// </summary>
        void GoSessionTab(object sender, ExecutedRoutedEventArgs e)
        {
            this.sessionTab.SelectedIndex = 1;
            Keyboard.Focus((IInputElement)this.sessionTab.SelectedItem);
        }

        /// <summary>
        /// The cast relies on the Provider enum's underlying values matching tab indexes; Binder is
        /// null until one is assigned, so tab changes before then are not recorded.
        /// </summary>
        void sessionTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tab picked sets the provider: index 0 (host details) is Utility, index 1 an
            // existing session. Combo boxes inside the tabs raise this event too; they are skipped.
            if (e.Source == this.sessionTab && Binder != null)
                Binder.ProviderType = (BelveNex.Plugins.SharePoint.Actions.Provider)this.sessionTab.SelectedIndex;
        }


        /// <summary>
        /// Adds the key shortcuts "Alt H" and "Alt S" to this UserControl.
        /// </summary>
        ///<param name="uc">The parent UserControl to add the shortcuts.</param>
        ///<param name="hostHandler">The handler method for the 'Alt H' shortcut.</param>
        ///<param name="sessionHandler">The handler method for the 'Alt S' shortcut.</param>
        static void AddKeyShortcuts(UserControl uc, ExecutedRoutedEventHandler hostHandler, ExecutedRoutedEventHandler sessionHandler)
        {
            // Each shortcut gets its own RoutedCommand carrying the key gesture; the
            // CommandBinding on the control is what connects that gesture to the handler.
            RoutedCommand altHCommand = new RoutedCommand();
            altHCommand.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.H, ModifierKeys.Alt));
            uc.CommandBindings.Add(new CommandBinding(altHCommand, hostHandler));


            // Same pattern for Alt+S; the two commands are independent, so either binding can be
            // changed alone.
            RoutedCommand altSCommand = new RoutedCommand();
            altSCommand.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.S, ModifierKeys.Alt));
            uc.CommandBindings.Add(new CommandBinding(altSCommand, sessionHandler));

        }

        /// <summary>
        /// The password boxes have no binding in the XAML, so Load and Save copy their values by
        /// hand; all other fields bind directly to the binder. Load also shows the tab of the
        /// stored ProviderType.
        /// </summary>
        public void Load()
        {
            // The int cast is the inverse of the one in sessionTab_SelectionChanged; selecting the
            // tab raises that handler, which writes back the same ProviderType.
            this.sessionTab.SelectedIndex = (int)Binder.ProviderType;
            // Only the host-details tab has password boxes, so an existing-session setup needs
            // nothing copied.
            if (Binder.ProviderType==BelveNex.Plugins.SharePoint.Actions.Provider.Utility)
            {
                // For SharePoint2010, only the Windows and Forms object-model modes carry a user
                // password; other modes leave txtPassword empty.
                if ((Binder as CreateSessionBinder).ServerVersion == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePoint2010)
                {
                    if ((Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Windows
                            || (Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Forms)
                    {
                        txtPassword.Password = (Binder as CreateSessionBinder).UserPassword;
                    }
                }
                else if ((Binder as CreateSessionBinder).ServerVersion == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePointOnline)
                {
                    // Each online mode has its own secret box, and only the box for the current
                    // mode is filled; AAD3LeggedPassword matches no branch, so no box is filled
                    // for it.
                    if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.UserCredentials)
                        txtOnlinePassword.Password = (Binder as CreateSessionBinder).UserPassword;
                    else if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.ClientIdAndSecret)
                        txtClientSecret.Password = (Binder as CreateSessionBinder).ClientSecret;
                    else if((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
                        txtAADCertificatePassword.Password = (Binder as CreateSessionBinder).AADCertificatePassword;
                        
                }
                else
                {
                    // Any server version other than SharePoint2010 and SharePointOnline takes the
                    // web-service path, where CurrentUser runs without a stored password.
                    if ((Binder as CreateSessionBinder).WebAuthMode != BelveNex.Plugins.SharePoint.Actions.WebServiceAuthMode.CurrentUser)
                        txtPassword.Password = (Binder as CreateSessionBinder).UserPassword;
                }
                // The stored proxy password is restored only for a Custom proxy whose stored user
                // and password are both non-blank; whitespace-only values count as missing.
                if ((Binder as CreateSessionBinder).ProxyType == BelveNex.Plugins.SharePoint.Actions.ProxyType.Custom)
                {
                    if (!string.IsNullOrWhiteSpace((Binder as CreateSessionBinder).ProxyUser) && !string.IsNullOrWhiteSpace((Binder as CreateSessionBinder).ProxyPassword))
                    {
                        this.txtProxyPassword.Password = (Binder as CreateSessionBinder).ProxyPassword;
                    }
                }
            }
        }

        /// <summary>
        /// Save mirrors Load's branches, so each password box goes back to the same binder property
        /// it was filled from; bound fields need no copying.
        /// </summary>
        public void Save()
        {
            if (Binder.ProviderType == BelveNex.Plugins.SharePoint.Actions.Provider.Utility)
            {
                if ((Binder as CreateSessionBinder).ServerVersion == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePoint2010)
                {
                    if ((Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Windows
                            || (Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Forms)
                    {
                        (Binder as CreateSessionBinder).UserPassword = txtPassword.Password;
                    }
                }
                else if ((Binder as CreateSessionBinder).ServerVersion == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePointOnline)
                {
                    // Only the secret box of the current online mode is written back, as Load
                    // filled only that one; the other stored secrets are kept.
                    if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.UserCredentials)
                        (Binder as CreateSessionBinder).UserPassword = txtOnlinePassword.Password;
                    else if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.ClientIdAndSecret)
                        (Binder as CreateSessionBinder).ClientSecret = txtClientSecret.Password;
                    else if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
                        (Binder as CreateSessionBinder).AADCertificatePassword = txtAADCertificatePassword.Password;
                }


                else
                {
                    // Same rule as in Load: CurrentUser keeps whatever UserPassword was stored
                    // before.
                    if ((Binder as CreateSessionBinder).WebAuthMode != BelveNex.Plugins.SharePoint.Actions.WebServiceAuthMode.CurrentUser)
                        (Binder as CreateSessionBinder).UserPassword = txtPassword.Password;
                }
                if ((Binder as CreateSessionBinder).ProxyType != BelveNex.Plugins.SharePoint.Actions.ProxyType.Default)
                {
                    // The proxy password is kept only for custom proxies with authentication
                    // checked, which is stricter than Load's condition.
                    if ((Binder as CreateSessionBinder).ProxyType == BelveNex.Plugins.SharePoint.Actions.ProxyType.Custom)
                    {
                        // When UseAuth is off, the stored ProxyPassword is left as it was rather
                        // than cleared.
                        if ((Binder as CreateSessionBinder).UseAuth)
                        {
                            (Binder as CreateSessionBinder).ProxyPassword = txtProxyPassword.Password;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each required field goes to ActivePane.Validate with a condition that is true when the
        /// field is filled, plus its error text. The method returns false at the first call that
        /// fails, so only one missing field is reported per attempt, in the order checked here.
        /// ActivePane must be set before this is called.
        /// </summary>
        public bool Validate()
        {
            // The provider comes from the binder, which tab selection keeps current, so the checks
            // follow the visible tab.
            BelveNex.Plugins.SharePoint.Actions.Provider provider = Binder.ProviderType;

            // The host expander is opened first so that its fields are on screen when a check
            // fails on one of them.
            hostExpander.IsExpanded = true;

            if (provider == BelveNex.Plugins.SharePoint.Actions.Provider.Utility)
            {
                if (!ActivePane.Validate(txtSiteUrl, !string.IsNullOrEmpty(txtSiteUrl.Text), R.ErrorSharePointMissingSiteUrl))
                    return false;
                // The version combo is checked by index instead of through ActivePane, so a
                // missing version shows a message box and no control is passed along.
                if (this.cmbVersion.SelectedIndex < 0)
                {
                    MessageBox.Show(R.ErrorSharePointMissingVersion, R.Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }
                // Unlike Load and Save, which read ServerVersion from the binder, the server type
                // here comes from the combo; SelectedValue must box a ServerType value, or its
                // underlying integer, for this unboxing cast to succeed.
                BelveNex.Plugins.SharePoint.Actions.ServerType serverType = (BelveNex.Plugins.SharePoint.Actions.ServerType)cmbVersion.SelectedValue;
                if (serverType == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePoint2010)
                {
                    // Forms and Windows both need a user name, a password and a domain, checked in
                    // that order; other object-model modes need none.
                    if ((Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Forms
                            || (Binder as CreateSessionBinder).ObjAuthMode == BelveNex.Plugins.SharePoint.Actions.ObjectModelAuthMode.Windows)
                    {
                        if (!ActivePane.Validate(txtUserName, !string.IsNullOrEmpty(txtUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtPassword, !string.IsNullOrEmpty(txtPassword.Password), R.ErrorSharePointMissingPassword))
                            return false;
                        if (!ActivePane.Validate(txtDomain, !string.IsNullOrEmpty(txtDomain.Text), R.ErrorSharePointMissingDomain))
                            return false;
                    }
                }
                else if (serverType == BelveNex.Plugins.SharePoint.Actions.ServerType.SharePointOnline)
                {
                    // Online user credentials need a user name and a password only; unlike the
                    // on-premises modes, no domain is asked for.
                    if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.UserCredentials)
                    {
                        if (!ActivePane.Validate(txtOnlineUserName, !string.IsNullOrEmpty(txtOnlineUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtOnlinePassword, !string.IsNullOrEmpty(txtOnlinePassword.Password), R.ErrorSharePointMissingPassword))
                            return false;
                    }
                    else if ((Binder as CreateSessionBinder).SPOAuthMode == BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.ClientIdAndSecret)
                    {
                        
                        // The client id is checked before the secret, so a form with both empty
                        // reports the missing id first.
                        if (!ActivePane.Validate(txtClientId, !string.IsNullOrEmpty(txtClientId.Text), R.ErrorMissingClientId))
                            return false;
                        // The secret is checked only for this mode; AAD3LeggedPassword below
                        // needs just a tenant and a client id.
                        if (!ActivePane.Validate(txtClientSecret, !string.IsNullOrEmpty(txtClientSecret.Password), R.ErrorMissingClientSecret))
                            return false;

                    }

                    else if((Binder as CreateSessionBinder).SPOAuthMode==BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.AAD3LeggedPassword)
                    {
                        // Tenant id first, then client id: an empty tenant is reported even when
                        // the client id is also missing.
                        if (!ActivePane.Validate(txtAADTenantId, !string.IsNullOrEmpty(txtAADTenantId.Text), R.ErrorMissingTenantId))
                            return false;
                        if (!ActivePane.Validate(txtAADClientId, !string.IsNullOrEmpty(txtAADClientId.Text), R.ErrorMissingClientId))
                            return false;

                    }
                    else if((Binder as CreateSessionBinder).SPOAuthMode==BelveNex.Plugins.SharePoint.Actions.SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
                    {
                        // The certificate is required here but its password is not checked, so an
                        // empty certificate password passes validation.
                        if (!ActivePane.Validate(txtAADTenantId, !string.IsNullOrEmpty(txtAADTenantId.Text), R.ErrorMissingTenantId))
                            return false;
                        if (!ActivePane.Validate(txtAADClientId, !string.IsNullOrEmpty(txtAADClientId.Text), R.ErrorMissingClientId))
                            return false;
                        if (!ActivePane.Validate(txtAADCertificate, !string.IsNullOrEmpty(txtAADCertificate.Text), R.ErrorMissingAADCertificate))
                            return false;                    
                    }



                }
                else
                {
                    // CurrentUser needs no user credentials; every other web-service mode needs a user
                    // name, a password and a domain.
                    if ((Binder as CreateSessionBinder).WebAuthMode != BelveNex.Plugins.SharePoint.Actions.WebServiceAuthMode.CurrentUser)
                    {
                        if (!ActivePane.Validate(txtUserName, !string.IsNullOrEmpty(txtUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtPassword, !string.IsNullOrEmpty(txtPassword.Password), R.ErrorSharePointMissingPassword))
                            return false;
                        if (!ActivePane.Validate(txtDomain, !string.IsNullOrEmpty(txtDomain.Text), R.ErrorSharePointMissingDomain))
                            return false;
                    }
                }
                // The timeout is only checked for being non-empty; its numeric format is not
                // checked here.
                if (!ActivePane.Validate(txtTimeout, !string.IsNullOrEmpty(txtTimeout.Text), R.ErrorSharePointMissingTimeout))
                    return false;
                // The combo's index is compared with the enum value, so the proxy type items must
                // be listed in ProxyType order for Custom to match.
                if (this.cmbProxyType.SelectedIndex == (int)BelveNex.Plugins.SharePoint.Actions.ProxyType.Custom)
                {
                    if (!ActivePane.Validate(txtProxyServer, !string.IsNullOrEmpty(txtProxyServer.Text), R.ErrorSharePointMissingProxyServer))
                        return false;
                    if (!ActivePane.Validate(txtProxyPort, !string.IsNullOrEmpty(txtProxyPort.Text), R.ErrorSharePointMissingProxyPort))
                        return false;
                    // The checkbox is read directly here, whereas Save reads the binder's UseAuth;
                    // proxy credentials are required only when it is ticked.
                    if (this.chbUseProxyAuth.IsChecked == true)
                    {
                        if (!ActivePane.Validate(txtProxyUsername, !string.IsNullOrEmpty(txtProxyUsername.Text), R.ErrorSharePointMissingProxyUsername))
                            return false;
                        if (!ActivePane.Validate(txtProxyPassword, !string.IsNullOrEmpty(txtProxyPassword.Password), R.ErrorSharePointMissingProxyPassword))
                            return false;
                    }
                }
            }
            else
            {
                // An existing session only needs a non-empty name; Text covers both a typed entry
                // and a picked item.
                if (!ActivePane.Validate(cmbSession, !string.IsNullOrEmpty(cmbSession.Text), R.ErrorSharePointMissingSession))
                    return false;
            }
            hostExpander.IsExpanded = true;
            // True is reached only when every check for the chosen provider, server type and auth
            // mode has passed.
            return true;
        }
    }


    /// <summary>
    /// An ObservableCollection of strings raises change notifications on add, remove and replace,
    /// so anything bound to it updates without extra code.
    /// </summary>
    public class StringCollection : System.Collections.ObjectModel.ObservableCollection<string>
    {
        public StringCollection()
            : base()
        {
        }
    }
}
