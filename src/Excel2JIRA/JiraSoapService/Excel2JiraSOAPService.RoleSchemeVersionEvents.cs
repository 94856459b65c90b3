namespace Excel2JIRA.JiraSoapService {
    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event removeAllRoleActorsByNameAndTypeCompletedEventHandler removeAllRoleActorsByNameAndTypeCompleted;
        
        /// <remarks/>
        public event deleteProjectRoleCompletedEventHandler deleteProjectRoleCompleted;
        
        /// <remarks/>
        public event updateProjectRoleCompletedEventHandler updateProjectRoleCompleted;
        
        /// <remarks/>
        public event createProjectRoleCompletedEventHandler createProjectRoleCompleted;
        
        /// <remarks/>
        public event isProjectRoleNameUniqueCompletedEventHandler isProjectRoleNameUniqueCompleted;
        
        /// <remarks/>
        public event addActorsToProjectRoleCompletedEventHandler addActorsToProjectRoleCompleted;
        
        /// <remarks/>
        public event removeActorsFromProjectRoleCompletedEventHandler removeActorsFromProjectRoleCompleted;
        
        /// <remarks/>
        public event addDefaultActorsToProjectRoleCompletedEventHandler addDefaultActorsToProjectRoleCompleted;
        
        /// <remarks/>
        public event removeDefaultActorsFromProjectRoleCompletedEventHandler removeDefaultActorsFromProjectRoleCompleted;
        
        /// <remarks/>
        public event getAssociatedNotificationSchemesCompletedEventHandler getAssociatedNotificationSchemesCompleted;
        
        /// <remarks/>
        public event getAssociatedPermissionSchemesCompletedEventHandler getAssociatedPermissionSchemesCompleted;
        
        /// <remarks/>
        public event deleteProjectCompletedEventHandler deleteProjectCompleted;
        
        /// <remarks/>
        public event getProjectByIdCompletedEventHandler getProjectByIdCompleted;
        
        /// <remarks/>
        public event getVersionsCompletedEventHandler getVersionsCompleted;
        
        /// <remarks/>
        public event getCommentsCompletedEventHandler getCommentsCompleted;
        
        /// <remarks/>
        public event getFavouriteFiltersCompletedEventHandler getFavouriteFiltersCompleted;
        
        /// <remarks/>
        public event releaseVersionCompletedEventHandler releaseVersionCompleted;
        
        /// <remarks/>
        public event archiveVersionCompletedEventHandler archiveVersionCompleted;
        
        /// <remarks/>
        public event getFieldsForCreateCompletedEventHandler getFieldsForCreateCompleted;
        
        /// <remarks/>
        public event getFieldsForEditCompletedEventHandler getFieldsForEditCompleted;
        
        /// <remarks/>
        public event getSubTaskIssueTypesForProjectCompletedEventHandler getSubTaskIssueTypesForProjectCompleted;
        
        /// <remarks/>
        public event getCustomFieldsCompletedEventHandler getCustomFieldsCompleted;
        
        /// <remarks/>
        public event logoutCompletedEventHandler logoutCompleted;
        
        /// <remarks/>
        public event editCommentCompletedEventHandler editCommentCompleted;
        
        /// <remarks/>
        public event getProjectWithSchemesByIdCompletedEventHandler getProjectWithSchemesByIdCompleted;
        
        /// <remarks/>
        public event getSecurityLevelsCompletedEventHandler getSecurityLevelsCompleted;
        
        /// <remarks/>
        public event getProjectAvatarsCompletedEventHandler getProjectAvatarsCompleted;
    }
}
