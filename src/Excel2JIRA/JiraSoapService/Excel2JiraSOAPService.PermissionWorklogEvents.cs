/*
 * Declares the completion events of a partial SOAP client proxy built on SoapHttpClientProtocol,
 * one per remote operation, covering project avatars, notification and permission schemes, issues,
 * attachments, workflow actions and worklogs. Each is a field-like event, so it stays null until a
 * handler is added, and its subscribers belong to this proxy instance rather than being shared
 * between proxies.
 */
namespace Excel2JIRA.JiraSoapService
{
    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public event setProjectAvatarCompletedEventHandler setProjectAvatarCompleted;
        
        public event getProjectAvatarCompletedEventHandler getProjectAvatarCompleted;
        
        public event deleteProjectAvatarCompletedEventHandler deleteProjectAvatarCompleted;
        
        public event getNotificationSchemesCompletedEventHandler getNotificationSchemesCompleted;
        
        /// <summary>
        /// Each permission-scheme operation has its own event, so a handler added to one never
        /// receives results meant for another.
        /// </summary>
        public event getPermissionSchemesCompletedEventHandler getPermissionSchemesCompleted;
        
        public event createPermissionSchemeCompletedEventHandler createPermissionSchemeCompleted;
        
        public event deletePermissionSchemeCompletedEventHandler deletePermissionSchemeCompleted;
        
        public event addPermissionToCompletedEventHandler addPermissionToCompleted;
        
        public event deletePermissionFromCompletedEventHandler deletePermissionFromCompleted;
        
        public event getAllPermissionsCompletedEventHandler getAllPermissionsCompleted;
        
        /// <summary>
        /// The issue-related events use separate delegate types, so each handler's signature is
        /// fixed by its own handler type.
        /// </summary>
        public event createIssueWithSecurityLevelCompletedEventHandler createIssueWithSecurityLevelCompleted;
        
        public event hasPermissionToEditCommentCompletedEventHandler hasPermissionToEditCommentCompleted;
        
        public event getFieldsForActionCompletedEventHandler getFieldsForActionCompleted;
        
        public event progressWorkflowActionCompletedEventHandler progressWorkflowActionCompleted;
        
        public event getIssueByIdCompletedEventHandler getIssueByIdCompleted;
        
        public event addAttachmentsToIssueCompletedEventHandler addAttachmentsToIssueCompleted;
        
        public event getAttachmentsFromIssueCompletedEventHandler getAttachmentsFromIssueCompleted;
        
        /// <summary>
        /// The three worklog deletion variants each get their own event, so a handler must be added
        /// to every variant it should observe.
        /// </summary>
        public event deleteWorklogAndAutoAdjustRemainingEstimateCompletedEventHandler deleteWorklogAndAutoAdjustRemainingEstimateCompleted;
        
        public event deleteWorklogAndRetainRemainingEstimateCompletedEventHandler deleteWorklogAndRetainRemainingEstimateCompleted;
        
        public event deleteWorklogWithNewRemainingEstimateCompletedEventHandler deleteWorklogWithNewRemainingEstimateCompleted;
        
        /// <summary>
        /// The update variants mirror the deletion ones one for one, again with a separate event
        /// for each.
        /// </summary>
        public event updateWorklogAndAutoAdjustRemainingEstimateCompletedEventHandler updateWorklogAndAutoAdjustRemainingEstimateCompleted;
        
        public event updateWorklogAndRetainRemainingEstimateCompletedEventHandler updateWorklogAndRetainRemainingEstimateCompleted;
        
        public event updateWorklogWithNewRemainingEstimateCompletedEventHandler updateWorklogWithNewRemainingEstimateCompleted;
        
        public event getWorklogsCompletedEventHandler getWorklogsCompleted;
        
        /// <summary>
        /// The two worklog permission checks are separate events with their own handler types.
        /// </summary>
        public event hasPermissionToCreateWorklogCompletedEventHandler hasPermissionToCreateWorklogCompleted;
        
        public event hasPermissionToDeleteWorklogCompletedEventHandler hasPermissionToDeleteWorklogCompleted;
    }
}
