namespace Excel2JIRA.JiraSoapService {
    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The add and remove accessors only combine or detach delegates on the backing field.
        /// Subscribing the same handler twice makes it run twice per completion, and it must be
        /// removed twice.
        /// </summary>
        public event loginCompletedEventHandler loginCompleted {
            add { this.eh += value; }
            // Removing a handler that was never added leaves the field unchanged and throws
            // nothing. When a handler was added more than once, only its last occurrence is taken
            // off.
            remove { this.eh -= value; }
        }
        
        public event getUserCompletedEventHandler getUserCompleted {
            add { this.ei += value; }
            remove { this.ei -= value; }
        }
        
        public event getIssueCompletedEventHandler getIssueCompleted {
            add { this.ej += value; }
            remove { this.ej -= value; }
        }
        
        public event addCommentCompletedEventHandler addCommentCompleted {
            add { this.ek += value; }
            remove { this.ek -= value; }
        }
        
        /// <summary>
        /// As with every event here, adding a null handler leaves the invocation list unchanged.
        /// </summary>
        public event createUserCompletedEventHandler createUserCompleted {
            add { this.el += value; }
            remove { this.el -= value; }
        }
        
        public event createIssueCompletedEventHandler createIssueCompleted {
            add { this.em += value; }
            remove { this.em -= value; }
        }
        
        public event getComponentsCompletedEventHandler getComponentsCompleted {
            add { this.en += value; }
            remove { this.en -= value; }
        }
        
        public event getConfigurationCompletedEventHandler getConfigurationCompleted {
            add { this.eo += value; }
            remove { this.eo -= value; }
        }
        
        public event updateUserCompletedEventHandler updateUserCompleted {
            add { this.eq += value; }
            remove { this.eq -= value; }
        }
        
        public event updateGroupCompletedEventHandler updateGroupCompleted {
            add { this.er += value; }
            remove { this.er -= value; }
        }
        
        public event addUserToGroupCompletedEventHandler addUserToGroupCompleted {
            add { this.es += value; }
            remove { this.es -= value; }
        }
        
        public event removeUserFromGroupCompletedEventHandler removeUserFromGroupCompleted {
            add { this.et += value; }
            remove { this.et -= value; }
        }
        
        public event updateIssueCompletedEventHandler updateIssueCompleted {
            add { this.eu += value; }
            remove { this.eu -= value; }
        }
        
        public event deleteIssueCompletedEventHandler deleteIssueCompleted {
            add { this.ev += value; }
            remove { this.ev -= value; }
        }
        
        public event getAvailableActionsCompletedEventHandler getAvailableActionsCompleted {
            add { this.ew += value; }
            remove { this.ew -= value; }
        }
        
        public event getSecurityLevelCompletedEventHandler getSecurityLevelCompleted {
            add { this.ex += value; }
            remove { this.ex -= value; }
        }
        
        public event createProjectCompletedEventHandler createProjectCompleted {
            add { this.ey += value; }
            remove { this.ey -= value; }
        }
        
        public event updateProjectCompletedEventHandler updateProjectCompleted {
            add { this.ez += value; }
            remove { this.ez -= value; }
        }

        public event getProjectByKeyCompletedEventHandler getProjectByKeyCompleted {
            add { this.fa += value; }
            remove { this.fa -= value; }
        }

        /// <summary>
        /// Each event stores its delegate in its own field, so detaching a handler here never
        /// affects subscribers of another call's completion event.
        /// </summary>
        public event removeAllRoleActorsByProjectCompletedEventHandler removeAllRoleActorsByProjectCompleted {
            add { this.fb += value; }
            remove { this.fb -= value; }
        }
        
        public event getPrioritiesCompletedEventHandler getPrioritiesCompleted {
            add { this.fc += value; }
            remove { this.fc -= value; }
        }
        
        public event getResolutionsCompletedEventHandler getResolutionsCompleted {
            add { this.fd += value; }
            remove { this.fd -= value; }
        }
        
        public event getIssueTypesCompletedEventHandler getIssueTypesCompleted {
            add { this.fe += value; }
            remove { this.fe -= value; }
        }
        
        public event getSubTaskIssueTypesCompletedEventHandler getSubTaskIssueTypesCompleted {
            add { this.ff += value; }
            remove { this.ff -= value; }
        }
        
        /// <summary>
        /// Removing the last subscriber sets the field back to null, so an event with no
        /// subscribers looks the same as one that was never subscribed.
        /// </summary>
        public event getStatusesCompletedEventHandler getStatusesCompleted {
            add { this.fg += value; }
            remove { this.fg -= value; }
        }
        
        public event getIssueTypesForProjectCompletedEventHandler getIssueTypesForProjectCompleted {
            add { this.fh += value; }
            remove { this.fh -= value; }
        }
        
        public event getProjectRolesCompletedEventHandler getProjectRolesCompleted {
            add { this.fi += value; }
            remove { this.fi -= value; }
        }
        
        public event getProjectRoleCompletedEventHandler getProjectRoleCompleted {
            add { this.fj += value; }
            remove { this.fj -= value; }
        }
        
        public event getProjectRoleActorsCompletedEventHandler getProjectRoleActorsCompleted {
            add { this.fk += value; }
            remove { this.fk -= value; }
        }
        
        public event getDefaultRoleActorsCompletedEventHandler getDefaultRoleActorsCompleted {
            add { this.fl += value; }
            remove { this.fl -= value; }
        }
    }
}
