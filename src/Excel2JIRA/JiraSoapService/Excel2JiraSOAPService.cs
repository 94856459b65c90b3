namespace Excel2JIRA.JiraSoapService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    

    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Each completion event keeps its handlers in its own field, and add and remove must name
        /// that same field. If two events shared a field, finishing one call would also run the
        /// handlers subscribed to the other.
        /// </summary>
        public event getTimeSpentWithSubTasksCompletedEventHandler getTimeSpentWithSubTasksCompleted {
            // Subscribing the same handler twice adds it twice, so it runs twice on each
            // completion. One remove takes out only one of those copies.
            add { this.df += value; }
            // Removing a handler that was never added leaves the subscribers unchanged and does
            // not throw.
            remove { this.df -= value; }
        }

        public event getOriginalEstimateWithSubTasksCompletedEventHandler getOriginalEstimateWithSubTasksCompleted {
            add { this.dg += value; }
            remove { this.dg -= value; }
        }
        
        public event getRemainingEstimateWithSubTasksCompletedEventHandler getRemainingEstimateWithSubTasksCompleted {
            add { this.dh += value; }
            remove { this.dh -= value; }
        }
        
        public event getIssueProgressCompletedEventHandler getIssueProgressCompleted {
            add { this.di += value; }
            remove { this.di -= value; }
        }
        
        public event getIssueProgressWithSubTasksCompletedEventHandler getIssueProgressWithSubTasksCompleted {
            add { this.dj += value; }
            remove { this.dj -= value; }
        }
        
        public event isTokenValidCompletedEventHandler isTokenValidCompleted {
            add { this.dk += value; }
            remove { this.dk -= value; }
        }
        
        public event getIssueTypesForIssueCompletedEventHandler getIssueTypesForIssueCompleted {
            add { this.dl += value; }
            remove { this.dl -= value; }
        }
        
        public event getUsernameByFullNameCompletedEventHandler getUsernameByFullNameCompleted {
            add { this.dm += value; }
            remove { this.dm -= value; }
        }
        

        public event getRequiredFieldsForCreateCompletedEventHandler getRequiredFieldsForCreateCompleted {
            add { this.dn += value; }
            remove { this.dn -= value; }
        }
        
        /// <summary>
        /// The backing field names do not run strictly in order. An event added here needs a field
        /// that no other event in this class already uses.
        /// </summary>
        public event getFieldsForIssuesEditCompletedEventHandler getFieldsForIssuesEditCompleted {
            add { this.dp += value; }
            remove { this.dp -= value; }
        }
        
        public event getActualDataCompletedEventHandler getActualDataCompleted {
            add { this.dq += value; }
            remove { this.dq -= value; }
        }
        
        public event getDropDownsCompletedEventHandler getDropDownsCompleted {
            add { this.dr += value; }
            remove { this.dr -= value; }
        }
        
        public event getDropDownsForIssueCreateCompletedEventHandler getDropDownsForIssueCreateCompleted {
            add { this.ds += value; }
            remove { this.ds -= value; }
        }
        
        public event getSubtasksForIssuesCompletedEventHandler getSubtasksForIssuesCompleted {
            add { this.dt += value; }
            remove { this.dt -= value; }
        }
        
        public event isCustomFieldsSupportedCompletedEventHandler isCustomFieldsSupportedCompleted {
            add { this.du += value; }
            remove { this.du -= value; }
        }
        
        public event getActualDataForSelectedIssuesCompletedEventHandler getActualDataForSelectedIssuesCompleted {
            add { this.dv += value; }
            remove { this.dv -= value; }
        }
        
        public event isIssueEditableCompletedEventHandler isIssueEditableCompleted {
            add { this.dw += value; }
            remove { this.dw -= value; }
        }
        
        public event getJIRALocaleCompletedEventHandler getJIRALocaleCompleted {
            add { this.dx += value; }
            remove { this.dx -= value; }
        }
        
        public event getIssueTypeNameByIdCompletedEventHandler getIssueTypeNameByIdCompleted {
            add { this.dy += value; }
            remove { this.dy -= value; }
        }
        
        public event setSecurityLevelForIssueCompletedEventHandler setSecurityLevelForIssueCompleted {
            add { this.dz += value; }
            remove { this.dz -= value; }
        }
        

        public event getUserFavouriteFiltersCompletedEventHandler getUserFavouriteFiltersCompleted {
            add { this.ea += value; }
            remove { this.ea -= value; }
        }
        
        public event getIssuesFromSelectedFilterCompletedEventHandler getIssuesFromSelectedFilterCompleted {
            add { this.eb += value; }
            remove { this.eb -= value; }
        }
        
        public event canWrapTextInExcelCompletedEventHandler canWrapTextInExcelCompleted {
            add { this.ec += value; }
            remove { this.ec -= value; }
        }
        
        public event getCommentCompletedEventHandler getCommentCompleted {
            add { this.ed += value; }
            remove { this.ed -= value; }
        }
        
        public event getServerInfoCompletedEventHandler getServerInfoCompleted {
            add { this.ee += value; }
            remove { this.ee -= value; }
        }


        /// <summary>
        /// These events follow the same one-field-per-event rule as the ones above. Their handlers
        /// are separate from the server info and comment subscribers.
        /// </summary>
        public event getGroupCompletedEventHandler getGroupCompleted {
            add { this.ef += value; }
            remove { this.ef -= value; }
        }
        
        public event createGroupCompletedEventHandler createGroupCompleted {
            add { this.eg += value; }
            remove { this.eg -= value; }
        }
    }
}
