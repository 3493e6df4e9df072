namespace BelveNex.Plugins.SharePoint.Activities.SharePoint
{
    /// <summary>The AddAttachment activity.</summary>
    public class AddAttachmentActivity { }

    /// <summary>The AddListItem activity.</summary>
    public class AddListItemActivity { }

    /// <summary>The AddToRole activity.</summary>
    public class AddToRoleActivity { }

    /// <summary>The AddUserToGroup activity.</summary>
    public class AddUserToGroupActivity { }

    /// <summary>The AddView activity.</summary>
    public class AddViewActivity { }

    /// <summary>The BackupSite activity.</summary>
    public class BackupSiteActivity { }

    /// <summary>The CancelWorkflow activity.</summary>
    public class CancelWorkflowActivity { }

    /// <summary>The CheckIn activity.</summary>
    public class CheckInActivity { }

    /// <summary>The CheckOut activity.</summary>
    public class CheckOutActivity { }

    /// <summary>The CopyFile activity.</summary>
    public class CopyFileActivity { }

    /// <summary>The CreateFolder activity.</summary>
    public class CreateFolderActivity { }

    /// <summary>The CreateGroup activity.</summary>
    public class CreateGroupActivity { }

    /// <summary>The CreateList activity.</summary>
    public class CreateListActivity { }

    /// <summary>The CreateRole activity.</summary>
    public class CreateRoleActivity { }

    /// <summary>The CreateSession activity.</summary>
    public class CreateSessionActivity { }

    /// <summary>The CreateSite activity.</summary>
    public class CreateSiteActivity { }

    /// <summary>The CreateUserAlert activity.</summary>
    public class CreateUserAlertActivity { }

    /// <summary>The DeleteAttachment activity.</summary>
    public class DeleteAttachmentActivity { }

    /// <summary>The DeleteFile activity.</summary>
    public class DeleteFileActivity { }

    /// <summary>The DeleteFolder activity.</summary>
    public class DeleteFolderActivity { }

    /// <summary>The DeleteGroup activity.</summary>
    public class DeleteGroupActivity { }

    /// <summary>The DeleteList activity.</summary>
    public class DeleteListActivity { }

    /// <summary>The DeleteRole activity.</summary>
    public class DeleteRoleActivity { }

    /// <summary>The DeleteSite activity.</summary>
    public class DeleteSiteActivity { }

    /// <summary>The DeleteUserAlert activity.</summary>
    public class DeleteUserAlertActivity { }

    /// <summary>The DeleteView activity.</summary>
    public class DeleteViewActivity { }

    /// <summary>The DescribeList activity.</summary>
    public class DescribeListActivity { }

    /// <summary>The DownloadAttachment activity.</summary>
    public class DownloadAttachmentActivity { }

    /// <summary>The DownloadFiles activity.</summary>
    public class DownloadFilesActivity { }

    /// <summary>The EndSession activity.</summary>
    public class EndSessionActivity { }

    /// <summary>The GetAttachments activity.</summary>
    public class GetAttachmentsActivity { }

    /// <summary>The GetFiles activity.</summary>
    public class GetFilesActivity { }

    /// <summary>The GetFolders activity.</summary>
    public class GetFoldersActivity { }

    /// <summary>The GetGroups activity.</summary>
    public class GetGroupsActivity { }

    /// <summary>The GetListItems activity.</summary>
    public class GetListItemsActivity { }

    /// <summary>The GetLists activity.</summary>
    public class GetListsActivity { }

    /// <summary>The GetRoles activity.</summary>
    public class GetRolesActivity { }

    /// <summary>The GetSites activity.</summary>
    public class GetSitesActivity { }

    /// <summary>The GetUsers activity.</summary>
    public class GetUsersActivity { }

    /// <summary>The GetViews activity.</summary>
    public class GetViewsActivity { }

    /// <summary>The GetWorkflowInstances activity.</summary>
    public class GetWorkflowInstancesActivity { }

    /// <summary>The GetWorkflows activity.</summary>
    public class GetWorkflowsActivity { }

    /// <summary>The ListAuditLogs activity.</summary>
    public class ListAuditLogsActivity { }

    /// <summary>The ListUserAlerts activity.</summary>
    public class ListUserAlertsActivity { }

    /// <summary>The MoveFile activity.</summary>
    public class MoveFileActivity { }

    /// <summary>The RemoveFromRole activity.</summary>
    public class RemoveFromRoleActivity { }

    /// <summary>The RemoveListItem activity.</summary>
    public class RemoveListItemActivity { }

    /// <summary>The RemoveUserFromGroup activity.</summary>
    public class RemoveUserFromGroupActivity { }

    /// <summary>The RenameFolder activity.</summary>
    public class RenameFolderActivity { }

    /// <summary>The RestoreSite activity.</summary>
    public class RestoreSiteActivity { }

    /// <summary>The ResumeWorkflow activity.</summary>
    public class ResumeWorkflowActivity { }

    /// <summary>The SearchSites activity.</summary>
    public class SearchSitesActivity { }

    /// <summary>The StartWorkflow activity.</summary>
    public class StartWorkflowActivity { }

    /// <summary>The SuspendWorkflow activity.</summary>
    public class SuspendWorkflowActivity { }

    /// <summary>The TerminateWorkflow activity.</summary>
    public class TerminateWorkflowActivity { }

    /// <summary>The UndoCheckOut activity.</summary>
    public class UndoCheckOutActivity { }

    /// <summary>The UpdateGroup activity.</summary>
    public class UpdateGroupActivity { }

    /// <summary>The UpdateList activity.</summary>
    public class UpdateListActivity { }

    /// <summary>The UpdateListItem activity.</summary>
    public class UpdateListItemActivity { }

    /// <summary>The UpdateRole activity.</summary>
    public class UpdateRoleActivity { }

    /// <summary>The UpdateSite activity.</summary>
    public class UpdateSiteActivity { }

    /// <summary>The UpdateUserAlert activity.</summary>
    public class UpdateUserAlertActivity { }

    /// <summary>The UpdateView activity.</summary>
    public class UpdateViewActivity { }

    /// <summary>The UploadFiles activity.</summary>
    public class UploadFilesActivity { }
}
