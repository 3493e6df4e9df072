/*
 * Edits the connection settings of a SharePoint session kept in a CreateSessionBinder set as the
 * DataContext. Load copies stored secrets from the binder into the password boxes, and Save copies
 * them back. Both follow the same branches: server version first, then the authentication mode, so
 * only the secret that the chosen mode uses is moved. Validate checks the fields of the chosen
 * version and mode in a fixed order and stops at the first failure. GetSharePointServer then
 * builds a ServerConstruct from the binder, resolving "AMCredential:" references through the
 * active pane's action. ActivePane must be set before Validate or GetSharePointServer runs, and
 * Binder must be set before Load, Save, Validate or GetSharePointServer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Resources.Plugins.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;

namespace BelveNex.Plugins.SharePoint.UI.Controls 
{
    /// <summary>
    /// Interaction logic for ServerHostControl.xaml
    /// </summary>
    public partial class ServerHostControl : UserControl  
    {
        
        private ActivityPropertyPane _ActivePane;
        public ActivityPropertyPane ActivePane
        {
            get { return _ActivePane; }
            // Hands the pane's credential variables to all five password boxes, but only when both
            // the pane and its Action are non-null. Otherwise the boxes keep whatever variables
            // they had before.
            set { _ActivePane = value; 
                if(_ActivePane != null && _ActivePane.Action != null)
                {
                    txtPassword.CredentialVariablesExternal = _ActivePane.CredentialVariables;
                    txtOnlinePassword.CredentialVariablesExternal = _ActivePane.CredentialVariables;
                    txtProxyPassword.CredentialVariablesExternal = _ActivePane.CredentialVariables;
                    txtAADCertificatePassword.CredentialVariablesExternal = _ActivePane.CredentialVariables;
                    txtClientSecret.CredentialVariablesExternal = _ActivePane.CredentialVariables;
                }
            }
        }

        /// <summary>
        /// Identifies the <see cref="ShowProvider"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowProviderProperty = DependencyProperty.Register("ShowProvider", typeof(bool), typeof(SessionControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Defaults to true through the metadata registered for ShowProviderProperty.
        /// </summary>
        public bool ShowProvider
        {
            get { return (bool)GetValue(ShowProviderProperty); }
            set { SetValue(ShowProviderProperty, value); }
        }

        public CreateSessionBinder Binder
        {
            // Returns null if the DataContext is not a CreateSessionBinder. Load, Save, Validate
            // and GetSharePointServer use it without a null check.
            get { return DataContext as CreateSessionBinder; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Creates new custom user control
        /// </summary>
        public ServerHostControl()
        {           
            InitializeComponent();
            
        }

		/// <summary>
		/// Load the host server data into the screen
		/// </summary>
		public void Load()
		{
			// SharePoint 2010 with Windows or Forms object model auth uses the shared txtPassword
			// box. Online picks one box per auth mode. Every other version is treated as web
			// service auth.
			if (Binder.ServerVersion == ServerType.SharePoint2010)
			{
                if (Binder.ObjAuthMode == ObjectModelAuthMode.Windows || Binder.ObjAuthMode == ObjectModelAuthMode.Forms)
				{
					txtPassword.Password = Binder.UserPassword;
				}
			}
			else if (Binder.ServerVersion == ServerType.SharePointOnline)
			{
                // With AAD3LeggedPassword no branch matches, so no online secret box is filled.
                if (Binder.SPOAuthMode == SharePointOnlineAuthMode.UserCredentials)					txtOnlinePassword.Password = Binder.UserPassword;
                else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.ClientIdAndSecret)					txtClientSecret.Password = Binder.ClientSecret;
                else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)					txtAADCertificatePassword.Password = Binder.AADCertificatePassword;
			}
			else
			{
				// Every auth mode except CurrentUser gets a password, and it goes into the same
				// txtPassword box that SharePoint 2010 uses.
				if (Binder.WebAuthMode != WebServiceAuthMode.CurrentUser)
				{
					txtPassword.Password = Binder.UserPassword;
				}
			}

			if (Binder.ProxyType == ProxyType.Custom)
			{
				// The proxy password is loaded only for a custom proxy whose stored user and
				// password are both non-empty.
				if (!string.IsNullOrEmpty(Binder.ProxyUser) && !string.IsNullOrEmpty(Binder.ProxyPassword))
				{
					txtProxyPassword.Password = Binder.ProxyPassword;
				}
			}
		}

        /// <summary>
        /// Save the host server data from the screen
        /// </summary>
        public void Save()
        {                        
            if (Binder.ServerVersion == ServerType.SharePoint2010)
			{
                // Each branch mirrors Load, so a box that Load did not fill is also not read back
                // here.
                if (Binder.ObjAuthMode == ObjectModelAuthMode.Windows || Binder.ObjAuthMode == ObjectModelAuthMode.Forms)
				{
					Binder.UserPassword = txtPassword.Password;
				}
			}
			else if (Binder.ServerVersion == ServerType.SharePointOnline)
			{               
                // As in Load, only the secret box of the chosen mode is copied, so the stored
                // secrets of the other modes are kept.
                if (Binder.SPOAuthMode == SharePointOnlineAuthMode.UserCredentials)					Binder.UserPassword = txtOnlinePassword.Password;
                else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.ClientIdAndSecret)					Binder.ClientSecret = txtClientSecret.Password;
                else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)					Binder.AADCertificatePassword = txtAADCertificatePassword.Password;
            }
			else
			{
				if (Binder.WebAuthMode != WebServiceAuthMode.CurrentUser)
				{
					Binder.UserPassword = txtPassword.Password;
				}
			}

            // The proxy password is written only for a Custom proxy with UseAuth on. In every
            // other case the stored ProxyPassword stays unchanged.
            if (Binder.ProxyType != ProxyType.Default)
            {
                if (Binder.ProxyType == ProxyType.Custom)
                {
                    if (Binder.UseAuth)
                    {
                        Binder.ProxyPassword = txtProxyPassword.Password;
                    }
                }
            }
        }
        
        public bool Validate()
        {
			// The general section is expanded before any check. A false result from
			// ActivePane.Validate ends the method at that field, so later fields are not checked.
			expGeneral.IsExpanded = true;

			// The site name is required only in browser mode. The session name, checked near the
			// end, is required only outside it.
			if (Binder.BrowserMode)
			{
                if (!ActivePane.Validate(txtSharePointSiteName, !string.IsNullOrEmpty(txtSharePointSiteName.Text), R.ErrorSharePointMissingSiteName))
                    return false;
			}

            if (!ActivePane.Validate(txtSiteUrl, !string.IsNullOrEmpty(txtSiteUrl.Text), R.ErrorSharePointMissingSiteUrl))
                return false;
            else if (cmbVersion.SelectedIndex < 0)
            {
                MessageBox.Show(R.ErrorSharePointMissingVersion, R.Information, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            else
            {
                // The version comes from the combo's selected value, while each auth mode is read
                // from Binder.
                ServerType type = (ServerType)cmbVersion.SelectedValue;
                if (type == ServerType.SharePoint2010)
                {
                    // Username, password and domain are required in that order, both here and in
                    // the web service branch below.
                    if (Binder.ObjAuthMode == ObjectModelAuthMode.Windows || Binder.ObjAuthMode == ObjectModelAuthMode.Forms)
                    {                        
                        if (!ActivePane.Validate(txtUserName, !string.IsNullOrEmpty(txtUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtPassword, !string.IsNullOrEmpty(txtPassword.Password), R.ErrorSharePointMissingPassword))
                            return false;
                        if (!ActivePane.Validate(txtDomain, !string.IsNullOrEmpty(txtDomain.Text), R.ErrorSharePointMissingDomain))
                            return false;
                    }
                }
                else if (type == ServerType.SharePointOnline)
                {
                    if (Binder.SPOAuthMode == SharePointOnlineAuthMode.UserCredentials)
                    {
                        if (!ActivePane.Validate(txtOnlineUserName, !string.IsNullOrEmpty(txtOnlineUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtOnlinePassword, !string.IsNullOrEmpty(txtOnlinePassword.Password), R.ErrorSharePointMissingPassword))
                            return false;                        
                    }
                    else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.ClientIdAndSecret)
                    {
                        if (!ActivePane.Validate(txtClientId, !string.IsNullOrEmpty(txtClientId.Text), R.ErrorMissingClientId))
                            return false;
                        if (!ActivePane.Validate(txtClientSecret, !string.IsNullOrEmpty(txtClientSecret.Password), R.ErrorMissingClientSecret))
                            return false;                        
                    }
                    else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.AAD3LeggedPassword)
                    {
                        if (!ActivePane.Validate(txtAADTenantId, !string.IsNullOrEmpty(txtAADTenantId.Text), R.ErrorMissingTenantId))
                            return false;
                        if (!ActivePane.Validate(txtAADClientId, !string.IsNullOrEmpty(txtAADClientId.Text), R.ErrorMissingClientId))
                            return false;
                    }
                    else if (Binder.SPOAuthMode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
                    {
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
                    if (Binder.WebAuthMode != WebServiceAuthMode.CurrentUser)
                    {                        
                        if (!ActivePane.Validate(txtUserName, !string.IsNullOrEmpty(txtUserName.Text), R.ErrorSharePointMissingUsername))
                            return false;
                        if (!ActivePane.Validate(txtPassword, !string.IsNullOrEmpty(txtPassword.Password), R.ErrorSharePointMissingPassword))
                            return false;
                        if (!ActivePane.Validate(txtDomain, !string.IsNullOrEmpty(txtDomain.Text), R.ErrorSharePointMissingDomain))
                            return false;
                    }
                }
                // The timeout is required for every server version. It is checked only for being
                // non-empty here; GetSharePointServer converts it to a number.
                if (!ActivePane.Validate(txtTimeout, !string.IsNullOrEmpty(txtTimeout.Text), R.ErrorSharePointMissingTimeout))
                    return false;
                else
                {
                    // The combo lists the ProxyType values in enum order, so the index is the value.
                    if (cmbProxyType.SelectedIndex == (int)ProxyType.Custom)
                    {
                        if (!ActivePane.Validate(txtProxyServer, !string.IsNullOrEmpty(txtProxyServer.Text), R.ErrorSharePointMissingProxyServer))
                            return false;
                        if (!ActivePane.Validate(txtProxyPort, !string.IsNullOrEmpty(txtProxyPort.Text), R.ErrorSharePointMissingProxyPort))
                            return false;
                        if (chbUseProxyAuth.IsChecked == true)
                        {
                            if (!ActivePane.Validate(txtProxyUsername, !string.IsNullOrEmpty(txtProxyUsername.Text), R.ErrorSharePointMissingProxyUsername))
                                return false;
                            if (!ActivePane.Validate(txtProxyPassword, !string.IsNullOrEmpty(txtProxyPassword.Password), R.ErrorSharePointMissingProxyPassword))
                                return false;
                        }
                    }
                             
                    if (!Binder.BrowserMode)
					{
                        if (!ActivePane.Validate(txtSession, !string.IsNullOrEmpty(txtSession.Text), R.ErrorSharePointMissingSession))
                            return false;
					}
                    // Expanded again just before success.
                    expGeneral.IsExpanded = true;
                    return true;
                }

            }

        }

        /// <summary>
        /// An entry such as "AMCredential:X" is resolved by asking the action's presentation
        /// callback for the secret of the credential X. Any other entry is returned as typed.
        /// Replace strips every occurrence of the prefix, not only the leading one, and a null
        /// entry throws at StartsWith.
        /// </summary>
        private string GetCredentialValue(string CredentialFieldEntry)
        {
            if (CredentialFieldEntry.StartsWith("AMCredential:"))
            {
                return ActivePane.Action.Presentation.Callback.GetCredentialSecret(CredentialFieldEntry.Replace("AMCredential:", ""));
            }
            else
            {
                return CredentialFieldEntry;
            }
        }

        public ServerConstruct GetSharePointServer()
        {
			// Reads Binder once, so every field below comes from the same DataContext object.
			CreateSessionBinder binder = Binder;

            // The site URL is trimmed, and these common fields are set for every server version
            // and auth mode.
            ServerConstruct construct = new ServerConstruct()
            {
                SiteURL = binder.RSiteUrl.Trim(),
                Version = binder.ServerVersion,
                AuthenticationMode = binder.AuthType,
                SPOAuthMode = binder.SPOAuthMode,
                IgnoreServerCertificate = binder.IgnoreServerCertificate,
                Certificate = binder.Certificate
			};

            // Credentials are chosen with the same branches as Load and Save. Secret fields go
            // through GetCredentialValue, while user names, ids and certificates are copied as
            // stored.
            if (binder.ServerVersion == ServerType.SharePoint2010)
			{
                if (binder.ObjAuthMode == ObjectModelAuthMode.Windows || binder.ObjAuthMode == ObjectModelAuthMode.Forms)
				{
					construct.Username = binder.RUserName;
					construct.Password = GetCredentialValue(binder.RUserPassword);
					construct.DomainName = binder.RDomain;
				}
			}
			else if (binder.ServerVersion == ServerType.SharePointOnline)
			{
                if (binder.SPOAuthMode == SharePointOnlineAuthMode.UserCredentials)
                {
                    construct.Username = binder.RUserName;                    
                    construct.Password = GetCredentialValue(binder.RUserPassword);
				}
                else if (binder.SPOAuthMode == SharePointOnlineAuthMode.ClientIdAndSecret)
                {
                    construct.ClientId = binder.ClientId;                    
                    construct.ClientSecret = GetCredentialValue(binder.ClientSecret);
                    // AzureEnvironment is set for the client-secret mode and both AAD modes, but
                    // not for online user credentials.
                    construct.AzureEnvironment = binder.AzureEnv;

                }
                else if (binder.SPOAuthMode == SharePointOnlineAuthMode.AAD3LeggedPassword)
                {
                    construct.AADTenantId = binder.AADTenantId;
                    construct.AADClientId = binder.AADClientId;
                    construct.AzureEnvironment = binder.AzureEnv;
                }
                else if (binder.SPOAuthMode == SharePointOnlineAuthMode.AAD2LeggedClientIdAndSecret)
                {
                    construct.AADTenantId = binder.AADTenantId;
                    construct.AADClientId = binder.AADClientId;
                    construct.AADCertificate = binder.AADCertificate;
                    construct.AADCertificatePassword = GetCredentialValue(binder.AADCertificatePassword);
                    construct.AzureEnvironment = binder.AzureEnv;
                }
            }
			else
			{
				if (binder.WebAuthMode != WebServiceAuthMode.CurrentUser)
				{
					construct.Username = binder.RUserName;
					construct.Password = GetCredentialValue(binder.RUserPassword);
					construct.DomainName = binder.RDomain;
				}
			}

			// A blank timeout leaves the construct's own default. "30" becomes 30, and non-numeric
			// text makes Convert.ToInt32 throw a FormatException.
			if (!string.IsNullOrWhiteSpace(binder.Timeout)) construct.Timeout = Convert.ToInt32(binder.Timeout);

			ProxyConstruct proxy = new ProxyConstruct();
			proxy.Type = binder.ProxyType;

			// Default is sent as Browser in the construct. The binder itself keeps Default.
			if (proxy.Type == ProxyType.Default)
			{
                proxy.Type = ProxyType.Browser;
			}
			else if (proxy.Type == ProxyType.Custom)
			{
				proxy.Server = binder.ProxyServer;
				// Convert.ToInt32 gives 0 for a null port and throws on non-numeric text.
				proxy.Port = Convert.ToInt32(binder.ProxyPort);

				// Proxy credentials are added whenever both the user and the password are
				// non-blank, whatever UseAuth says.
				if (!string.IsNullOrWhiteSpace(binder.ProxyUser) && !string.IsNullOrWhiteSpace(binder.ProxyPassword))
				{
					proxy.Username = binder.ProxyUser;
					proxy.Password = GetCredentialValue(binder.ProxyPassword);
				}
			}

			construct.Proxy = proxy;

			return construct;
		}
          
        /// <summary>
        /// Turns off the expression builder on the plain text fields only. Password boxes, the
        /// session field and the proxy type are left as they are.
        /// </summary>
        private void HideExpressionIcon()
        {
			txtSharePointSiteName.IsExpressionBuilderEnabled = false;
			txtSharePointSiteNotes.IsExpressionBuilderEnabled = false;
			txtSiteUrl.IsExpressionBuilderEnabled = false;
			txtUserName.IsExpressionBuilderEnabled = false;
			txtDomain.IsExpressionBuilderEnabled = false;
			txtOnlineUserName.IsExpressionBuilderEnabled = false;
            txtClientId.IsExpressionBuilderEnabled = false;
            txtAADTenantId.IsExpressionBuilderEnabled = false;
            txtAADClientId.IsExpressionBuilderEnabled = false;
            txtAADCertificate.IsExpressionBuilderEnabled = false;
            
            txtCertificate.IsExpressionBuilderEnabled = false;
			txtTimeout.IsExpressionBuilderEnabled = false;
			txtProxyServer.IsExpressionBuilderEnabled = false;
			txtProxyPort.IsExpressionBuilderEnabled = false;
			txtProxyUsername.IsExpressionBuilderEnabled = false;
		}
        /// <summary>
        /// Prepares the control for browser mode: the general section is opened and expression
        /// builder buttons are hidden, so the fields take literal values.
        /// </summary>
        public void InitBrowserMode()
        {
			expGeneral.IsExpanded = true;
            HideExpressionIcon();
        }
	}
}
