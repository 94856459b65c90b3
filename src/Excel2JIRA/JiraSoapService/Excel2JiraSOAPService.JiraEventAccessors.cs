/*
 * Exposes thirty completion events on the SOAP client proxy class, each with explicit add and
 * remove accessors that forward subscriptions to a matching private handler field instead of using
 * compiler-generated event storage. Subscribers attach through these events, but the field holds
 * the actual handler list, so whatever code invokes that field is what delivers a notification.
 * The accessors share no state with one another: each event touches only its own field, so
 * subscribing to one operation's completion never affects another. Order matters only within a
 * single field, where handlers run in the order they were added.
 */
namespace Excel2JIRA.JiraSoapService {
    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The += combines the new handler into the multicast delegate held in
        /// loginCompletedHandlers. Adding the same handler twice stores it twice, so it runs twice
        /// per notification and needs two removals. Adding null leaves the field unchanged.
        /// </summary>
        public event loginCompletedEventHandler loginCompleted {
            add { this.loginCompletedHandlers += value; }
            // The -= removes only the last matching occurrence. Removing a handler that was never
            // added changes nothing, and removing the final one sets the field back to null, so
            // any code invoking it has to check for null first.
            remove { this.loginCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Delegates are immutable, so each add or remove replaces the field with a new delegate
        /// instance. A copy of the field taken just before invocation is therefore unaffected by
        /// subscriptions that change while it runs.
        /// </summary>
        public event getUserCompletedEventHandler getUserCompleted {
            add { this.getUserCompletedHandlers += value; }
            remove { this.getUserCompletedHandlers -= value; }
        }
        
        public event getIssueCompletedEventHandler getIssueCompleted {
            add { this.getIssueCompletedHandlers += value; }
            remove { this.getIssueCompletedHandlers -= value; }
        }
        
        public event addCommentCompletedEventHandler addCommentCompleted {
            add { this.addCommentCompletedHandlers += value; }
            remove { this.addCommentCompletedHandlers -= value; }
        }
        
        public event createUserCompletedEventHandler createUserCompleted {
            add { this.createUserCompletedHandlers += value; }
            remove { this.createUserCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// If one handler in a multicast field throws, the handlers after it in the same field are
        /// not run for that invocation.
        /// </summary>
        public event createIssueCompletedEventHandler createIssueCompleted {
            add { this.createIssueCompletedHandlers += value; }
            remove { this.createIssueCompletedHandlers -= value; }
        }
        
        public event getComponentsCompletedEventHandler getComponentsCompleted {
            add { this.getComponentsCompletedHandlers += value; }
            remove { this.getComponentsCompletedHandlers -= value; }
        }
        
        public event getConfigurationCompletedEventHandler getConfigurationCompleted {
            add { this.getConfigurationCompletedHandlers += value; }
            remove { this.getConfigurationCompletedHandlers -= value; }
        }
        
        public event updateUserCompletedEventHandler updateUserCompleted {
            add { this.updateUserCompletedHandlers += value; }
            remove { this.updateUserCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Each group-management event keeps its own field and handler type. A delegate instance of
        /// one handler type can't be passed to another of these events. The same method can still
        /// be subscribed to several of them by name when its signature fits each one.
        /// </summary>
        public event updateGroupCompletedEventHandler updateGroupCompleted {
            add { this.updateGroupCompletedHandlers += value; }
            remove { this.updateGroupCompletedHandlers -= value; }
        }
        
        public event addUserToGroupCompletedEventHandler addUserToGroupCompleted {
            add { this.addUserToGroupCompletedHandlers += value; }
            remove { this.addUserToGroupCompletedHandlers -= value; }
        }
        
        public event removeUserFromGroupCompletedEventHandler removeUserFromGroupCompleted {
            add { this.removeUserFromGroupCompletedHandlers += value; }
            remove { this.removeUserFromGroupCompletedHandlers -= value; }
        }
        
        public event updateIssueCompletedEventHandler updateIssueCompleted {
            add { this.updateIssueCompletedHandlers += value; }
            remove { this.updateIssueCompletedHandlers -= value; }
        }
        
        public event deleteIssueCompletedEventHandler deleteIssueCompleted {
            add { this.deleteIssueCompletedHandlers += value; }
            remove { this.deleteIssueCompletedHandlers -= value; }
        }
        
        public event getAvailableActionsCompletedEventHandler getAvailableActionsCompleted {
            add { this.getAvailableActionsCompletedHandlers += value; }
            remove { this.getAvailableActionsCompletedHandlers -= value; }
        }
        
        public event getSecurityLevelCompletedEventHandler getSecurityLevelCompleted {
            add { this.getSecurityLevelCompletedHandlers += value; }
            remove { this.getSecurityLevelCompletedHandlers -= value; }
        }
        
        public event createProjectCompletedEventHandler createProjectCompleted {
            add { this.createProjectCompletedHandlers += value; }
            remove { this.createProjectCompletedHandlers -= value; }
        }
        
        public event updateProjectCompletedEventHandler updateProjectCompleted {
            add { this.updateProjectCompletedHandlers += value; }
            remove { this.updateProjectCompletedHandlers -= value; }
        }

        public event getProjectByKeyCompletedEventHandler getProjectByKeyCompleted {
            add { this.getProjectByKeyCompletedHandlers += value; }
            remove { this.getProjectByKeyCompletedHandlers -= value; }
        }

        /// <summary>
        /// Removal compares both the target object and the method, so a lambda written out again at
        /// the removal site does not match the one that was added. Keep the original delegate in a
        /// variable to be able to unsubscribe it.
        /// </summary>
        public event removeAllRoleActorsByProjectCompletedEventHandler removeAllRoleActorsByProjectCompleted {
            add { this.removeAllRoleActorsByProjectCompletedHandlers += value; }
            remove { this.removeAllRoleActorsByProjectCompletedHandlers -= value; }
        }
        
        public event getPrioritiesCompletedEventHandler getPrioritiesCompleted {
            add { this.getPrioritiesCompletedHandlers += value; }
            remove { this.getPrioritiesCompletedHandlers -= value; }
        }
        
        public event getResolutionsCompletedEventHandler getResolutionsCompleted {
            add { this.getResolutionsCompletedHandlers += value; }
            remove { this.getResolutionsCompletedHandlers -= value; }
        }
        
        public event getIssueTypesCompletedEventHandler getIssueTypesCompleted {
            add { this.getIssueTypesCompletedHandlers += value; }
            remove { this.getIssueTypesCompletedHandlers -= value; }
        }
        
        public event getSubTaskIssueTypesCompletedEventHandler getSubTaskIssueTypesCompleted {
            add { this.getSubTaskIssueTypesCompletedHandlers += value; }
            remove { this.getSubTaskIssueTypesCompletedHandlers -= value; }
        }
        
        public event getStatusesCompletedEventHandler getStatusesCompleted {
            add { this.getStatusesCompletedHandlers += value; }
            remove { this.getStatusesCompletedHandlers -= value; }
        }
        
        public event getIssueTypesForProjectCompletedEventHandler getIssueTypesForProjectCompleted {
            add { this.getIssueTypesForProjectCompletedHandlers += value; }
            remove { this.getIssueTypesForProjectCompletedHandlers -= value; }
        }
        
        public event getProjectRolesCompletedEventHandler getProjectRolesCompleted {
            add { this.getProjectRolesCompletedHandlers += value; }
            remove { this.getProjectRolesCompletedHandlers -= value; }
        }
        
        public event getProjectRoleCompletedEventHandler getProjectRoleCompleted {
            add { this.getProjectRoleCompletedHandlers += value; }
            remove { this.getProjectRoleCompletedHandlers -= value; }
        }
        
        public event getProjectRoleActorsCompletedEventHandler getProjectRoleActorsCompleted {
            add { this.getProjectRoleActorsCompletedHandlers += value; }
            remove { this.getProjectRoleActorsCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// As with every accessor here, a subscription keeps the subscriber's target object
        /// reachable for as long as this proxy instance holds the handler. Handlers on a long-lived
        /// proxy should be removed once they are no longer needed.
        /// </summary>
        public event getDefaultRoleActorsCompletedEventHandler getDefaultRoleActorsCompleted {
            add { this.getDefaultRoleActorsCompletedHandlers += value; }
            remove { this.getDefaultRoleActorsCompletedHandlers -= value; }
        }
    }
}
