/*
 * Exposes completion events on a client proxy derived from SoapHttpClientProtocol, the .NET base
 * class for XML Web service clients. Each event has explicit add and remove accessors that combine
 * the caller's delegate into, or remove it from, a per-event delegate field named after the event
 * with a Handlers suffix. That field therefore holds the event's whole subscriber list. Nothing
 * here raises an event; code that invokes one of those fields reaches every subscriber in
 * subscription order.
 */
namespace Excel2JIRA.JiraSoapService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    

    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Adding combines delegates on the backing field. If the field is null it becomes the
        /// handler; otherwise the handler is appended, so attaching A then B runs A before B.
        /// </summary>
        public event getTimeSpentWithSubTasksCompletedEventHandler getTimeSpentWithSubTasksCompleted {
            add { this.getTimeSpentWithSubTasksCompletedHandlers += value; }
            // Removal takes out the last occurrence of the handler. If it was never added the
            // field is unchanged, and removing the only handler leaves the field null.
            remove { this.getTimeSpentWithSubTasksCompletedHandlers -= value; }
        }

        /// <summary>
        /// The same handler subscribed twice keeps two entries, so it runs twice per invocation.
        /// For example, add A, add A, remove A leaves one A, and a second removal is needed to
        /// detach it fully.
        /// </summary>
        public event getOriginalEstimateWithSubTasksCompletedEventHandler getOriginalEstimateWithSubTasksCompleted {
            add { this.getOriginalEstimateWithSubTasksCompletedHandlers += value; }
            remove { this.getOriginalEstimateWithSubTasksCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Subscribing with null leaves the list as it was, because combining a delegate with null
        /// returns the other operand.
        /// </summary>
        public event getRemainingEstimateWithSubTasksCompletedEventHandler getRemainingEstimateWithSubTasksCompleted {
            add { this.getRemainingEstimateWithSubTasksCompletedHandlers += value; }
            remove { this.getRemainingEstimateWithSubTasksCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Each accessor pair touches only its own field, so a handler attached here never receives
        /// another event's notifications.
        /// </summary>
        public event getIssueProgressCompletedEventHandler getIssueProgressCompleted {
            add { this.getIssueProgressCompletedHandlers += value; }
            remove { this.getIssueProgressCompletedHandlers -= value; }
        }
        
        public event getIssueProgressWithSubTasksCompletedEventHandler getIssueProgressWithSubTasksCompleted {
            add { this.getIssueProgressWithSubTasksCompletedHandlers += value; }
            remove { this.getIssueProgressWithSubTasksCompletedHandlers -= value; }
        }
        
        public event isTokenValidCompletedEventHandler isTokenValidCompleted {
            add { this.isTokenValidCompletedHandlers += value; }
            remove { this.isTokenValidCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// The += and -= only compile if the backing field has this event's delegate type, so a
        /// handler must match that signature.
        /// </summary>
        public event getIssueTypesForIssueCompletedEventHandler getIssueTypesForIssueCompleted {
            add { this.getIssueTypesForIssueCompletedHandlers += value; }
            remove { this.getIssueTypesForIssueCompletedHandlers -= value; }
        }
        
        public event getUsernameByFullNameCompletedEventHandler getUsernameByFullNameCompleted {
            add { this.getUsernameByFullNameCompletedHandlers += value; }
            remove { this.getUsernameByFullNameCompletedHandlers -= value; }
        }
        

        /// <summary>
        /// If the value is itself a multicast delegate, removal strips its invocation list only
        /// where that list appears as a contiguous run in the field. Otherwise nothing is removed.
        /// </summary>
        public event getRequiredFieldsForCreateCompletedEventHandler getRequiredFieldsForCreateCompleted {
            add { this.getRequiredFieldsForCreateCompletedHandlers += value; }
            remove { this.getRequiredFieldsForCreateCompletedHandlers -= value; }
        }
        
        public event getFieldsForIssuesEditCompletedEventHandler getFieldsForIssuesEditCompleted {
            add { this.getFieldsForIssuesEditCompletedHandlers += value; }
            remove { this.getFieldsForIssuesEditCompletedHandlers -= value; }
        }
        
        public event getActualDataCompletedEventHandler getActualDataCompleted {
            add { this.getActualDataCompletedHandlers += value; }
            remove { this.getActualDataCompletedHandlers -= value; }
        }
        
        public event getDropDownsCompletedEventHandler getDropDownsCompleted {
            add { this.getDropDownsCompletedHandlers += value; }
            remove { this.getDropDownsCompletedHandlers -= value; }
        }
        
        public event getDropDownsForIssueCreateCompletedEventHandler getDropDownsForIssueCreateCompleted {
            add { this.getDropDownsForIssueCreateCompletedHandlers += value; }
            remove { this.getDropDownsForIssueCreateCompletedHandlers -= value; }
        }
        
        public event getSubtasksForIssuesCompletedEventHandler getSubtasksForIssuesCompleted {
            add { this.getSubtasksForIssuesCompletedHandlers += value; }
            remove { this.getSubtasksForIssuesCompletedHandlers -= value; }
        }
        
        public event isCustomFieldsSupportedCompletedEventHandler isCustomFieldsSupportedCompleted {
            add { this.isCustomFieldsSupportedCompletedHandlers += value; }
            remove { this.isCustomFieldsSupportedCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Combining builds a new delegate instance and assigns it back to the field. An invocation
        /// list already captured by earlier code is not altered by later subscriptions.
        /// </summary>
        public event getActualDataForSelectedIssuesCompletedEventHandler getActualDataForSelectedIssuesCompleted {
            add { this.getActualDataForSelectedIssuesCompletedHandlers += value; }
            remove { this.getActualDataForSelectedIssuesCompletedHandlers -= value; }
        }
        
        public event isIssueEditableCompletedEventHandler isIssueEditableCompleted {
            add { this.isIssueEditableCompletedHandlers += value; }
            remove { this.isIssueEditableCompletedHandlers -= value; }
        }
        
        public event getJIRALocaleCompletedEventHandler getJIRALocaleCompleted {
            add { this.getJIRALocaleCompletedHandlers += value; }
            remove { this.getJIRALocaleCompletedHandlers -= value; }
        }
        
        public event getIssueTypeNameByIdCompletedEventHandler getIssueTypeNameByIdCompleted {
            add { this.getIssueTypeNameByIdCompletedHandlers += value; }
            remove { this.getIssueTypeNameByIdCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// A null field means no subscribers, so whatever invokes this field has to handle the null
        /// case.
        /// </summary>
        public event setSecurityLevelForIssueCompletedEventHandler setSecurityLevelForIssueCompleted {
            add { this.setSecurityLevelForIssueCompletedHandlers += value; }
            remove { this.setSecurityLevelForIssueCompletedHandlers -= value; }
        }
        

        /// <summary>
        /// Handlers run in the order they were added here. Removing one from the middle keeps the
        /// relative order of the rest, e.g. A, B, C minus B gives A, C.
        /// </summary>
        public event getUserFavouriteFiltersCompletedEventHandler getUserFavouriteFiltersCompleted {
            add { this.getUserFavouriteFiltersCompletedHandlers += value; }
            remove { this.getUserFavouriteFiltersCompletedHandlers -= value; }
        }
        
        public event getIssuesFromSelectedFilterCompletedEventHandler getIssuesFromSelectedFilterCompleted {
            add { this.getIssuesFromSelectedFilterCompletedHandlers += value; }
            remove { this.getIssuesFromSelectedFilterCompletedHandlers -= value; }
        }
        
        public event canWrapTextInExcelCompletedEventHandler canWrapTextInExcelCompleted {
            add { this.canWrapTextInExcelCompletedHandlers += value; }
            remove { this.canWrapTextInExcelCompletedHandlers -= value; }
        }
        
        public event getCommentCompletedEventHandler getCommentCompleted {
            add { this.getCommentCompletedHandlers += value; }
            remove { this.getCommentCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Removing a handler that was added to a different event has no effect here, since the
        /// lookup is against this event's field only.
        /// </summary>
        public event getServerInfoCompletedEventHandler getServerInfoCompleted {
            add { this.getServerInfoCompletedHandlers += value; }
            remove { this.getServerInfoCompletedHandlers -= value; }
        }


        public event getGroupCompletedEventHandler getGroupCompleted {
            add { this.getGroupCompletedHandlers += value; }
            remove { this.getGroupCompletedHandlers -= value; }
        }
        
        /// <summary>
        /// Follows the same combine and remove rules as the events above. Its subscriber list lives
        /// only in its own Handlers field.
        /// </summary>
        public event createGroupCompletedEventHandler createGroupCompleted {
            add { this.createGroupCompletedHandlers += value; }
            remove { this.createGroupCompletedHandlers -= value; }
        }
    }
}
