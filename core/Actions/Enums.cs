namespace BelveNex.Plugins.SharePoint.Actions
{
    /// <summary>The SharePoint version a connection talks to. SharePoint 2007 is reached through its web services.</summary>
    public enum ServerType { SharePoint2007, SharePoint2010, SharePointOnline }

    /// <summary>Sign-in for the 2010 object model. Windows and Forms take a user name, password and domain.</summary>
    public enum ObjectModelAuthMode { Windows, Forms, CurrentUser }

    /// <summary>Sign-in for SharePoint Online.</summary>
    public enum SharePointOnlineAuthMode { UserCredentials, ClientIdAndSecret, AAD3LeggedPassword, AAD2LeggedClientIdAndSecret }

    /// <summary>Sign-in for the 2007 web services. Windows takes the typed user name, password and domain.</summary>
    public enum WebServiceAuthMode { Windows, CurrentUser }

    /// <summary>How a connection reaches the server. Index 2 (Custom) is read by its combo index.</summary>
    public enum ProxyType { Default, Browser, Custom }

    /// <summary>Where an activity's session comes from: its own host details, or an existing session.</summary>
    public enum Provider { Utility, Session }

    /// <summary>The cloud whose sign-in service issues app-only tokens.</summary>
    public enum AzureEnvironment { Global, China, USGovernment, Germany }

    /// <summary>What the titles browser lists.</summary>
    public enum SharePointObject { List, ListItems, Library, Site, Workflow, Files }

    /// <summary>Where a role assignment is made; the combo's index 0 is Site, 1 List, 2 List item.</summary>
    public enum PermissionObject { Site, List, ListItem }

    /// <summary>How a user alert finds its user.</summary>
    public enum UserAlertFilter { LoginName, Email }

    /// <summary>How a group member is found.</summary>
    public enum UserFilter { Id, Email, LoginName }

    /// <summary>Whether a workflow runs on the site or on a list.</summary>
    public enum WorkflowType { Site, List }

    /// <summary>The kind of check-in.</summary>
    public enum CheckinType { MinorCheckIn, MajorCheckIn, OverwriteCheckIn }

    /// <summary>What a move does when the destination exists.</summary>
    public enum MoveOperation { None, Overwrite }

    /// <summary>Which list items a removal takes: index 0 by query, the other by item IDs.</summary>
    public enum ListItemFilter { Query, ItemIds }

    /// <summary>What a user alert watches.</summary>
    public enum UserAlertType { List, ListItem }

    /// <summary>The changes that raise a user alert.</summary>
    public enum UserAlertEvent { All, Add, Modify, Delete, Discussion }

    /// <summary>How often a user alert is sent.</summary>
    public enum UserAlertFrequency { Immediate, Daily, Weekly }

    /// <summary>A setting that an update leaves as it is, turns on or turns off.</summary>
    public enum ChangeOption { NoChange, Yes, No }

    /// <summary>The permissions a role definition grants.</summary>
    [System.Flags]
    public enum PermissionKind
    {
        ViewListItems = 1, AddListItems = 2, EditListItems = 4, DeleteListItems = 8, ApproveItems = 16,
        OpenItems = 32, ViewVersions = 64, DeleteVersions = 128, ManageLists = 256, ViewPages = 512,
        ManageWeb = 1024, ManagePermissions = 2048, BrowseUserInfo = 4096, CreateGroups = 8192
    }
}
