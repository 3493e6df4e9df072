using System.Drawing;

namespace BelveNex.Resources.Plugins.SharePoint
{
    /// <summary>
    /// The plug-in's user-facing strings and its action icon. Not static: the class is a type
    /// argument of UIHelper.
    /// </summary>
    public class R
    {
        /// <summary>The SharePoint action's icon, read from the blank placeholder embedded in this assembly.</summary>
        public static Icon ActionSharPoint => new Icon(typeof(R).Assembly.GetManifestResourceStream("ActionSharePoint.ico"));

        /// <summary>A required field's first value; {0} is the field's type.</summary>
        public static string EnterValue => "Enter a value ({0})";
        public static string Information => "Information";
        public static string MsgSelectConnection => "Select a connection first.";
        public static string MsgSelectFile => "Select an item first.";

        public static string ErrorMissingAADCertificate => "Enter the Azure AD certificate.";
        public static string ErrorMissingClientId => "Enter the client ID.";
        public static string ErrorMissingClientSecret => "Enter the client secret.";
        public static string ErrorMissingTenantId => "Enter the tenant ID.";

        public static string ErrorSharePointMissingAlertID => "Enter the alert ID.";
        public static string ErrorSharePointMissingAttachment => "Enter the attachment.";
        public static string ErrorSharePointMissingBackupFile => "Enter the backup file.";
        public static string ErrorSharePointMissingDataset => "Enter the name of the dataset to hold the results.";
        public static string ErrorSharePointMissingDestination => "Enter the destination.";
        public static string ErrorSharePointMissingDocLibrary => "Enter the document library.";
        public static string ErrorSharePointMissingDomain => "Enter the domain.";
        public static string ErrorSharePointMissingFileUrl => "Enter the file URL.";
        public static string ErrorSharePointMissingFolder => "Enter the folder.";
        public static string ErrorSharePointMissingGroupId => "Enter the group ID.";
        public static string ErrorSharePointMissingGroupTitle => "Enter the group title.";
        public static string ErrorSharePointMissingInstanceID => "Enter the workflow instance ID.";
        public static string ErrorSharePointMissingList => "Enter the list title.";
        public static string ErrorSharePointMissingListItemId => "Enter the list item ID.";
        public static string ErrorSharePointMissingListItemIds => "Enter the list item IDs.";
        public static string ErrorSharePointMissingLocalFile => "Enter the local file.";
        public static string ErrorSharePointMissingLoginName => "Enter the login name.";
        public static string ErrorSharePointMissingNewName => "Enter the new name.";
        public static string ErrorSharePointMissingParameterName => "Enter the parameter name.";
        public static string ErrorSharePointMissingParameterValue => "Enter the parameter value.";
        public static string ErrorSharePointMissingPassword => "Enter the password.";
        public static string ErrorSharePointMissingProxyPassword => "Enter the proxy password.";
        public static string ErrorSharePointMissingProxyPort => "Enter the proxy port.";
        public static string ErrorSharePointMissingProxyServer => "Enter the proxy server.";
        public static string ErrorSharePointMissingProxyUsername => "Enter the proxy user name.";
        public static string ErrorSharePointMissingQuery => "Enter the query.";
        public static string ErrorSharePointMissingRemoteFile => "Enter the remote file.";
        public static string ErrorSharePointMissingRestoreUrl => "Enter the URL to restore to.";
        public static string ErrorSharePointMissingRoleName => "Enter the role name.";
        public static string ErrorSharePointMissingRoleType => "Enter the role type.";
        public static string ErrorSharePointMissingRowLimit => "Enter the row limit.";
        public static string ErrorSharePointMissingSearchQuery => "Enter the search query.";
        public static string ErrorSharePointMissingSession => "Enter the session name.";
        public static string ErrorSharePointMissingSiteLanguage => "Enter the site language.";
        public static string ErrorSharePointMissingSiteName => "Enter the connection name.";
        public static string ErrorSharePointMissingSiteTemplateType => "Enter the site template.";
        public static string ErrorSharePointMissingSiteTitle => "Enter the site title.";
        public static string ErrorSharePointMissingSiteUrl => "Enter the site URL.";
        public static string ErrorSharePointMissingSource => "Enter the source file.";
        public static string ErrorSharePointMissingTimeout => "Enter the timeout.";
        public static string ErrorSharePointMissingUserAlertTitle => "Enter the alert title.";
        public static string ErrorSharePointMissingUserEmail => "Enter the user's email address.";
        public static string ErrorSharePointMissingUserId => "Enter the user ID.";
        public static string ErrorSharePointMissingUserLogin => "Enter the user's login name.";
        public static string ErrorSharePointMissingUserTitle => "Enter the user's display name.";
        public static string ErrorSharePointMissingUsername => "Enter the user name.";
        public static string ErrorSharePointMissingVersion => "Select the SharePoint version.";
        public static string ErrorSharePointMissingView => "Enter the view name.";
        public static string ErrorSharePointMissingViewColumns => "Enter the view's columns.";
        public static string ErrorSharePointMissingWorkflowID => "Enter the workflow ID.";
        public static string ErrorSharePointMissingWorkflowName => "Enter the workflow name.";
    }
}
