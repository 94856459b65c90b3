/*
 * Makes calls to a remote SOAP service, each offered as a blocking method and as an event-based
 * asynchronous pair. The blocking form passes the operation name and a positional argument array
 * to Invoke, then casts the first element of the reply to the declared return type. The
 * asynchronous form creates one SendOrPostCallback per operation on its first use, reuses it
 * afterwards, and hands it to InvokeAsync. When the call finishes, that callback unpacks the
 * outcome and raises the matching Completed event, so asynchronous results reach the caller only
 * through those events. Warning 1591 (missing XML documentation on public members) is suppressed
 * for the whole file and restored at its end.
 */
#pragma warning disable 1591

namespace Excel2JIRA.JiraSoapService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each completion event has its own event-args type, which carries the unpacked results,
        /// any error, the cancellation flag and the user state given to the Async call.
        /// </summary>
        public event hasPermissionToUpdateWorklogCompletedEventHandler hasPermissionToUpdateWorklogCompleted;
        
        public event getResolutionDateByKeyCompletedEventHandler getResolutionDateByKeyCompleted;
        
        public event getResolutionDateByIdCompletedEventHandler getResolutionDateByIdCompleted;
        
        public event getIssueCountForFilterCompletedEventHandler getIssueCountForFilterCompleted;
        
        public event getIssuesFromTextSearchCompletedEventHandler getIssuesFromTextSearchCompleted;
        
        public event getIssuesFromTextSearchWithProjectCompletedEventHandler getIssuesFromTextSearchWithProjectCompleted;
        
        public event getIssuesFromJqlSearchCompletedEventHandler getIssuesFromJqlSearchCompleted;
        
        public event setUserPasswordCompletedEventHandler setUserPasswordCompleted;
        
        public event deleteUserCompletedEventHandler deleteUserCompleted;
        
        public event deleteGroupCompletedEventHandler deleteGroupCompleted;
        
        public event refreshCustomFieldsCompletedEventHandler refreshCustomFieldsCompleted;
        
        public event getProjectsNoSchemesCompletedEventHandler getProjectsNoSchemesCompleted;
        
        public event addVersionCompletedEventHandler addVersionCompleted;
        
        public event getSavedFiltersCompletedEventHandler getSavedFiltersCompleted;
        
        public event createIssueWithParentCompletedEventHandler createIssueWithParentCompleted;
        
        public event createIssueWithParentWithSecurityLevelCompletedEventHandler createIssueWithParentWithSecurityLevelCompleted;
        
        public event addBase64EncodedAttachmentsToIssueCompletedEventHandler addBase64EncodedAttachmentsToIssueCompleted;
        
        public event createProjectFromObjectCompletedEventHandler createProjectFromObjectCompleted;
        
        public event getSecuritySchemesCompletedEventHandler getSecuritySchemesCompleted;
        
        public event getIssuesFromFilterCompletedEventHandler getIssuesFromFilterCompleted;
        
        public event getIssuesFromFilterWithLimitCompletedEventHandler getIssuesFromFilterWithLimitCompleted;
        
        public event getIssuesFromTextSearchWithLimitCompletedEventHandler getIssuesFromTextSearchWithLimitCompleted;
        
        public event setNewProjectAvatarCompletedEventHandler setNewProjectAvatarCompleted;
        
        /// <summary>
        /// RPC-style binding with an empty SOAP action: the request is encoded under the request
        /// namespace, and the reply is read under a different response namespace. The returned
        /// element must be named getLicenseInfoReturn, or deserialization will not find the value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.vendor.example", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLicenseInfoReturn")]
        public string[] getLicenseInfo(string in0) {
            // Invoke blocks until the reply arrives. The array order must match the remote
            // parameter order, and the single argument in0 is sent unchanged.
            object[] results = this.Invoke("getLicenseInfo", new object[] {
                        in0});
            // The reply holds one value, so element zero is the whole result. If the service
            // returns another type, this cast throws.
            return ((string[])(results[0]));
        }
        
        public void getLicenseInfoAsync(string in0) {
            // Passes a null user state, so the completion event gets no token and handlers cannot
            // tell overlapping calls apart.
            this.getLicenseInfoAsync(in0, null);
        }
        
        public void getLicenseInfoAsync(string in0, object userState) {
            // The callback is built only on the first call. Later calls reuse the cached delegate
            // instead of allocating a new one.
            if ((this.getLicenseInfoOperationCompleted == null)) {
                this.getLicenseInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLicenseInfoOperationCompleted);
            }
            // Returns immediately; the outcome comes later through
            // OngetLicenseInfoOperationCompleted, and userState is carried through to it
            // unchanged.
            this.InvokeAsync("getLicenseInfo", new object[] {
                        in0}, this.getLicenseInfoOperationCompleted, userState);
        }
        
        private void OngetLicenseInfoOperationCompleted(object arg) {
            // With no subscriber the result is dropped, and so is any error the call produced.
            if ((this.getLicenseInfoCompleted != null)) {
                // The cast holds because InvokeAsync hands its callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failure or cancellation is passed through Error and Cancelled instead of being
                // thrown, so handlers must check those before using the result.
                this.getLicenseInfoCompleted(this, new getLicenseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.vendor.example", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDateFormatReturn")]
        public string getDateFormat(string in0) {
            // Same pattern as getLicenseInfo, but the reply is a single string rather than an
            // array.
            object[] results = this.Invoke("getDateFormat", new object[] {
                        in0});
            return ((string)(results[0]));
        }
        
        public void getDateFormatAsync(string in0) {
            // Forwards with a null user state, the same as the other one-argument Async overloads.
            this.getDateFormatAsync(in0, null);
        }
        
        public void getDateFormatAsync(string in0, object userState) {
            // The cached delegate is created once per client instance and then reused.
            if ((this.getDateFormatOperationCompleted == null)) {
                this.getDateFormatOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDateFormatOperationCompleted);
            }
            this.InvokeAsync("getDateFormat", new object[] {
                        in0}, this.getDateFormatOperationCompleted, userState);
        }
        
        private void OngetDateFormatOperationCompleted(object arg) {
            // Raises getDateFormatCompleted only when a handler is attached; otherwise the outcome
            // is discarded.
            if ((this.getDateFormatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDateFormatCompleted(this, new getDateFormatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.vendor.example", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllUsersReturn")]
        public string[] getAllUsers(string in0) {
            // Sends in0 as the only positional argument and expects a string array named
            // getAllUsersReturn.
            object[] results = this.Invoke("getAllUsers", new object[] {
                        in0});
            return ((string[])(results[0]));
        }
        
        public void getAllUsersAsync(string in0) {
            // The null user state reaches handlers as UserState.
            this.getAllUsersAsync(in0, null);
        }
        
        public void getAllUsersAsync(string in0, object userState) {
            // First use creates the callback; every later call reuses it.
            if ((this.getAllUsersOperationCompleted == null)) {
                this.getAllUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllUsersOperationCompleted);
            }
            this.InvokeAsync("getAllUsers", new object[] {
                        in0}, this.getAllUsersOperationCompleted, userState);
        }
        
        private void OngetAllUsersOperationCompleted(object arg) {
            // Results, error, cancellation and user state are copied into
            // getAllUsersCompletedEventArgs before getAllUsersCompleted is raised.
            if ((this.getAllUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllUsersCompleted(this, new getAllUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.vendor.example", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllProjectsReturn")]
        public string[] getAllProjects() {
            // The operation takes no parameters, so an empty argument array is sent, but the reply
            // is still read from element zero.
            object[] results = this.Invoke("getAllProjects", new object[0]);
            return ((string[])(results[0]));
        }
    }
}

#pragma warning restore 1591
