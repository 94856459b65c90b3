namespace Excel2JIRA.JiraSoapService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="excel2jirasoapserviceSoapBinding", Namespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RemoteCustomFieldValue))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AbstractRemoteEntity))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RemoteFieldValue))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RemoteRoleActor))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RemotePermissionMapping))]
    public partial class Excel2JiraSOAPService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public void getRequiredFields1Async(string[] in0, object userState) {
            if ((this.getRequiredFields1OperationCompleted == null)) {
                this.getRequiredFields1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRequiredFields1OperationCompleted);
            }
            this.InvokeAsync("getRequiredFields1", new object[] {
                        in0}, this.getRequiredFields1OperationCompleted, userState);
        }
        
        private void OngetRequiredFields1OperationCompleted(object arg) {
            if ((this.getRequiredFields1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRequiredFields1Completed(this, new getRequiredFields1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTimeTrackingHoursPerDayReturn")]
        public int getTimeTrackingHoursPerDay() {
            object[] results = this.Invoke("getTimeTrackingHoursPerDay", new object[0]);
            return ((int)(results[0]));
        }

        public void getTimeTrackingHoursPerDayAsync() {
            this.getTimeTrackingHoursPerDayAsync(null);
        }
        
        public void getTimeTrackingHoursPerDayAsync(object userState) {
            if ((this.getTimeTrackingHoursPerDayOperationCompleted == null)) {
                this.getTimeTrackingHoursPerDayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTimeTrackingHoursPerDayOperationCompleted);
            }
            this.InvokeAsync("getTimeTrackingHoursPerDay", new object[0], this.getTimeTrackingHoursPerDayOperationCompleted, userState);
        }
        
        private void OngetTimeTrackingHoursPerDayOperationCompleted(object arg) {
            if ((this.getTimeTrackingHoursPerDayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTimeTrackingHoursPerDayCompleted(this, new getTimeTrackingHoursPerDayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTimeTrackingDaysPerWeekReturn")]
        public int getTimeTrackingDaysPerWeek() {
            object[] results = this.Invoke("getTimeTrackingDaysPerWeek", new object[0]);
            return ((int)(results[0]));
        }
        
        public void getTimeTrackingDaysPerWeekAsync() {
            this.getTimeTrackingDaysPerWeekAsync(null);
        }
        
        public void getTimeTrackingDaysPerWeekAsync(object userState) {
            if ((this.getTimeTrackingDaysPerWeekOperationCompleted == null)) {
                this.getTimeTrackingDaysPerWeekOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTimeTrackingDaysPerWeekOperationCompleted);
            }
            this.InvokeAsync("getTimeTrackingDaysPerWeek", new object[0], this.getTimeTrackingDaysPerWeekOperationCompleted, userState);
        }
        
        private void OngetTimeTrackingDaysPerWeekOperationCompleted(object arg) {
            if ((this.getTimeTrackingDaysPerWeekCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTimeTrackingDaysPerWeekCompleted(this, new getTimeTrackingDaysPerWeekCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCustomFieldsForIssueTypeReturn")]
        public RemoteCustomField[] getCustomFieldsForIssueType(string in0, string in1, string in2) {
            object[] results = this.Invoke("getCustomFieldsForIssueType", new object[] {
                        in0,
                        in1,
                        in2});
            return ((RemoteCustomField[])(results[0]));
        }
        
        public void getCustomFieldsForIssueTypeAsync(string in0, string in1, string in2) {
            this.getCustomFieldsForIssueTypeAsync(in0, in1, in2, null);
        }
        
        public void getCustomFieldsForIssueTypeAsync(string in0, string in1, string in2, object userState) {
            if ((this.getCustomFieldsForIssueTypeOperationCompleted == null)) {
                this.getCustomFieldsForIssueTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCustomFieldsForIssueTypeOperationCompleted);
            }
            this.InvokeAsync("getCustomFieldsForIssueType", new object[] {
                        in0,
                        in1,
                        in2}, this.getCustomFieldsForIssueTypeOperationCompleted, userState);
        }
        
        private void OngetCustomFieldsForIssueTypeOperationCompleted(object arg) {
            if ((this.getCustomFieldsForIssueTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCustomFieldsForIssueTypeCompleted(this, new getCustomFieldsForIssueTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("isLicenseValidReturn")]
        public bool isLicenseValid(string in0) {
            object[] results = this.Invoke("isLicenseValid", new object[] {
                        in0});
            return ((bool)(results[0]));
        }
        
        public void isLicenseValidAsync(string in0) {
            this.isLicenseValidAsync(in0, null);
        }
        
        public void isLicenseValidAsync(string in0, object userState) {
            if ((this.isLicenseValidOperationCompleted == null)) {
                this.isLicenseValidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisLicenseValidOperationCompleted);
            }
            this.InvokeAsync("isLicenseValid", new object[] {
                        in0}, this.isLicenseValidOperationCompleted, userState);
        }
        
        private void OnisLicenseValidOperationCompleted(object arg) {
            if ((this.isLicenseValidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isLicenseValidCompleted(this, new isLicenseValidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOptionsForCustomFieldReturn")]
        public string[] getOptionsForCustomField(string in0, string in1, string in2, string in3) {
            object[] results = this.Invoke("getOptionsForCustomField", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string[])(results[0]));
        }
        
        public void getOptionsForCustomFieldAsync(string in0, string in1, string in2, string in3) {
            this.getOptionsForCustomFieldAsync(in0, in1, in2, in3, null);
        }
        
        public void getOptionsForCustomFieldAsync(string in0, string in1, string in2, string in3, object userState) {
            if ((this.getOptionsForCustomFieldOperationCompleted == null)) {
                this.getOptionsForCustomFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOptionsForCustomFieldOperationCompleted);
            }
            this.InvokeAsync("getOptionsForCustomField", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getOptionsForCustomFieldOperationCompleted, userState);
        }
        
        private void OngetOptionsForCustomFieldOperationCompleted(object arg) {
            if ((this.getOptionsForCustomFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOptionsForCustomFieldCompleted(this, new getOptionsForCustomFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSubTasksListReturn")]
        public string[] getSubTasksList(string in0, string in1) {
            object[] results = this.Invoke("getSubTasksList", new object[] {
                        in0,
                        in1});
            return ((string[])(results[0]));
        }
        
        public void getSubTasksListAsync(string in0, string in1) {
            this.getSubTasksListAsync(in0, in1, null);
        }
        
        public void getSubTasksListAsync(string in0, string in1, object userState) {
            if ((this.getSubTasksListOperationCompleted == null)) {
                this.getSubTasksListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubTasksListOperationCompleted);
            }
            this.InvokeAsync("getSubTasksList", new object[] {
                        in0,
                        in1}, this.getSubTasksListOperationCompleted, userState);
        }
        
        private void OngetSubTasksListOperationCompleted(object arg) {
            if ((this.getSubTasksListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubTasksListCompleted(this, new getSubTasksListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllIssueUsersReturn")]
        public string[] getAllIssueUsers(string in0, string in1) {
            object[] results = this.Invoke("getAllIssueUsers", new object[] {
                        in0,
                        in1});
            return ((string[])(results[0]));
        }
        
        public void getAllIssueUsersAsync(string in0, string in1) {
            this.getAllIssueUsersAsync(in0, in1, null);
        }
        
        public void getAllIssueUsersAsync(string in0, string in1, object userState) {
            if ((this.getAllIssueUsersOperationCompleted == null)) {
                this.getAllIssueUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllIssueUsersOperationCompleted);
            }
            this.InvokeAsync("getAllIssueUsers", new object[] {
                        in0,
                        in1}, this.getAllIssueUsersOperationCompleted, userState);
        }
        
        private void OngetAllIssueUsersOperationCompleted(object arg) {
            if ((this.getAllIssueUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllIssueUsersCompleted(this, new getAllIssueUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTimeSpentWithSubTasksReturn")]
        public long getTimeSpentWithSubTasks(string in0, string in1) {
            object[] results = this.Invoke("getTimeSpentWithSubTasks", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getTimeSpentWithSubTasksAsync(string in0, string in1) {
            this.getTimeSpentWithSubTasksAsync(in0, in1, null);
        }
        
        public void getTimeSpentWithSubTasksAsync(string in0, string in1, object userState) {
            if ((this.getTimeSpentWithSubTasksOperationCompleted == null)) {
                this.getTimeSpentWithSubTasksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTimeSpentWithSubTasksOperationCompleted);
            }
            this.InvokeAsync("getTimeSpentWithSubTasks", new object[] {
                        in0,
                        in1}, this.getTimeSpentWithSubTasksOperationCompleted, userState);
        }
        
        private void OngetTimeSpentWithSubTasksOperationCompleted(object arg) {
            if ((this.getTimeSpentWithSubTasksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTimeSpentWithSubTasksCompleted(this, new getTimeSpentWithSubTasksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOriginalEstimateWithSubTasksReturn")]
        public long getOriginalEstimateWithSubTasks(string in0, string in1) {
            object[] results = this.Invoke("getOriginalEstimateWithSubTasks", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getOriginalEstimateWithSubTasksAsync(string in0, string in1) {
            this.getOriginalEstimateWithSubTasksAsync(in0, in1, null);
        }
        
        public void getOriginalEstimateWithSubTasksAsync(string in0, string in1, object userState) {
            if ((this.getOriginalEstimateWithSubTasksOperationCompleted == null)) {
                this.getOriginalEstimateWithSubTasksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOriginalEstimateWithSubTasksOperationCompleted);
            }
            this.InvokeAsync("getOriginalEstimateWithSubTasks", new object[] {
                        in0,
                        in1}, this.getOriginalEstimateWithSubTasksOperationCompleted, userState);
        }
        
        private void OngetOriginalEstimateWithSubTasksOperationCompleted(object arg) {
            if ((this.getOriginalEstimateWithSubTasksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOriginalEstimateWithSubTasksCompleted(this, new getOriginalEstimateWithSubTasksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRemainingEstimateWithSubTasksReturn")]
        public long getRemainingEstimateWithSubTasks(string in0, string in1) {
            object[] results = this.Invoke("getRemainingEstimateWithSubTasks", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getRemainingEstimateWithSubTasksAsync(string in0, string in1) {
            this.getRemainingEstimateWithSubTasksAsync(in0, in1, null);
        }
        
        public void getRemainingEstimateWithSubTasksAsync(string in0, string in1, object userState) {
            if ((this.getRemainingEstimateWithSubTasksOperationCompleted == null)) {
                this.getRemainingEstimateWithSubTasksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRemainingEstimateWithSubTasksOperationCompleted);
            }
            this.InvokeAsync("getRemainingEstimateWithSubTasks", new object[] {
                        in0,
                        in1}, this.getRemainingEstimateWithSubTasksOperationCompleted, userState);
        }
        
        private void OngetRemainingEstimateWithSubTasksOperationCompleted(object arg) {
            if ((this.getRemainingEstimateWithSubTasksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRemainingEstimateWithSubTasksCompleted(this, new getRemainingEstimateWithSubTasksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIssueProgressReturn")]
        public long getIssueProgress(string in0, string in1) {
            object[] results = this.Invoke("getIssueProgress", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getIssueProgressAsync(string in0, string in1) {
            this.getIssueProgressAsync(in0, in1, null);
        }
        
        public void getIssueProgressAsync(string in0, string in1, object userState) {
            if ((this.getIssueProgressOperationCompleted == null)) {
                this.getIssueProgressOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIssueProgressOperationCompleted);
            }
            this.InvokeAsync("getIssueProgress", new object[] {
                        in0,
                        in1}, this.getIssueProgressOperationCompleted, userState);
        }
        
        private void OngetIssueProgressOperationCompleted(object arg) {
            if ((this.getIssueProgressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIssueProgressCompleted(this, new getIssueProgressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIssueProgressWithSubTasksReturn")]
        public long getIssueProgressWithSubTasks(string in0, string in1) {
            object[] results = this.Invoke("getIssueProgressWithSubTasks", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getIssueProgressWithSubTasksAsync(string in0, string in1) {
            this.getIssueProgressWithSubTasksAsync(in0, in1, null);
        }
        
        public void getIssueProgressWithSubTasksAsync(string in0, string in1, object userState) {
            if ((this.getIssueProgressWithSubTasksOperationCompleted == null)) {
                this.getIssueProgressWithSubTasksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIssueProgressWithSubTasksOperationCompleted);
            }
            this.InvokeAsync("getIssueProgressWithSubTasks", new object[] {
                        in0,
                        in1}, this.getIssueProgressWithSubTasksOperationCompleted, userState);
        }
        
        private void OngetIssueProgressWithSubTasksOperationCompleted(object arg) {
            if ((this.getIssueProgressWithSubTasksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIssueProgressWithSubTasksCompleted(this, new getIssueProgressWithSubTasksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("isTokenValidReturn")]
        public bool isTokenValid(string in0) {
            object[] results = this.Invoke("isTokenValid", new object[] {
                        in0});
            return ((bool)(results[0]));
        }
        
        public void isTokenValidAsync(string in0) {
            this.isTokenValidAsync(in0, null);
        }
        
        public void isTokenValidAsync(string in0, object userState) {
            if ((this.isTokenValidOperationCompleted == null)) {
                this.isTokenValidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisTokenValidOperationCompleted);
            }
            this.InvokeAsync("isTokenValid", new object[] {
                        in0}, this.isTokenValidOperationCompleted, userState);
        }
        
        private void OnisTokenValidOperationCompleted(object arg) {
            if ((this.isTokenValidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isTokenValidCompleted(this, new isTokenValidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIssueTypesForIssueReturn")]
        public string[] getIssueTypesForIssue(string in0, string in1, string in2, string in3) {
            object[] results = this.Invoke("getIssueTypesForIssue", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string[])(results[0]));
        }
        
        public void getIssueTypesForIssueAsync(string in0, string in1, string in2, string in3) {
            this.getIssueTypesForIssueAsync(in0, in1, in2, in3, null);
        }
        
        public void getIssueTypesForIssueAsync(string in0, string in1, string in2, string in3, object userState) {
            if ((this.getIssueTypesForIssueOperationCompleted == null)) {
                this.getIssueTypesForIssueOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIssueTypesForIssueOperationCompleted);
            }
            this.InvokeAsync("getIssueTypesForIssue", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getIssueTypesForIssueOperationCompleted, userState);
        }
        
        private void OngetIssueTypesForIssueOperationCompleted(object arg) {
            if ((this.getIssueTypesForIssueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIssueTypesForIssueCompleted(this, new getIssueTypesForIssueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUsernameByFullNameReturn")]
        public string getUsernameByFullName(string in0, string in1) {
            object[] results = this.Invoke("getUsernameByFullName", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        public void getUsernameByFullNameAsync(string in0, string in1) {
            this.getUsernameByFullNameAsync(in0, in1, null);
        }
        
        public void getUsernameByFullNameAsync(string in0, string in1, object userState) {
            if ((this.getUsernameByFullNameOperationCompleted == null)) {
                this.getUsernameByFullNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUsernameByFullNameOperationCompleted);
            }
            this.InvokeAsync("getUsernameByFullName", new object[] {
                        in0,
                        in1}, this.getUsernameByFullNameOperationCompleted, userState);
        }
        
        private void OngetUsernameByFullNameOperationCompleted(object arg) {
            if ((this.getUsernameByFullNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUsernameByFullNameCompleted(this, new getUsernameByFullNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRequiredFieldsForCreateReturn")]
        public string[] getRequiredFieldsForCreate(string in0) {
            object[] results = this.Invoke("getRequiredFieldsForCreate", new object[] {
                        in0});
            return ((string[])(results[0]));
        }
        
        public void getRequiredFieldsForCreateAsync(string in0) {
            this.getRequiredFieldsForCreateAsync(in0, null);
        }
        
        public void getRequiredFieldsForCreateAsync(string in0, object userState) {
            if ((this.getRequiredFieldsForCreateOperationCompleted == null)) {
                this.getRequiredFieldsForCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRequiredFieldsForCreateOperationCompleted);
            }
            this.InvokeAsync("getRequiredFieldsForCreate", new object[] {
                        in0}, this.getRequiredFieldsForCreateOperationCompleted, userState);
        }
        
        private void OngetRequiredFieldsForCreateOperationCompleted(object arg) {
            if ((this.getRequiredFieldsForCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRequiredFieldsForCreateCompleted(this, new getRequiredFieldsForCreateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFieldsForIssuesEditReturn")]
        public string[] getFieldsForIssuesEdit(string in0, string[] in1) {
            object[] results = this.Invoke("getFieldsForIssuesEdit", new object[] {
                        in0,
                        in1});
            return ((string[])(results[0]));
        }
        
        public void getFieldsForIssuesEditAsync(string in0, string[] in1) {
            this.getFieldsForIssuesEditAsync(in0, in1, null);
        }
        
        public void getFieldsForIssuesEditAsync(string in0, string[] in1, object userState) {
            if ((this.getFieldsForIssuesEditOperationCompleted == null)) {
                this.getFieldsForIssuesEditOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFieldsForIssuesEditOperationCompleted);
            }
            this.InvokeAsync("getFieldsForIssuesEdit", new object[] {
                        in0,
                        in1}, this.getFieldsForIssuesEditOperationCompleted, userState);
        }
        
        private void OngetFieldsForIssuesEditOperationCompleted(object arg) {
            if ((this.getFieldsForIssuesEditCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFieldsForIssuesEditCompleted(this, new getFieldsForIssuesEditCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getActualDataReturn")]
        public string[] getActualData(string in0, string[] in1, string[] in2, string in3) {
            object[] results = this.Invoke("getActualData", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string[])(results[0]));
        }
        
        public void getActualDataAsync(string in0, string[] in1, string[] in2, string in3) {
            this.getActualDataAsync(in0, in1, in2, in3, null);
        }
        
        public void getActualDataAsync(string in0, string[] in1, string[] in2, string in3, object userState) {
            if ((this.getActualDataOperationCompleted == null)) {
                this.getActualDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetActualDataOperationCompleted);
            }
            this.InvokeAsync("getActualData", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getActualDataOperationCompleted, userState);
        }
        
        private void OngetActualDataOperationCompleted(object arg) {
            if ((this.getActualDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getActualDataCompleted(this, new getActualDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDropDownsReturn")]
        public string[] getDropDowns(string in0, string[] in1, string[] in2, string in3) {
            object[] results = this.Invoke("getDropDowns", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string[])(results[0]));
        }
        
        public void getDropDownsAsync(string in0, string[] in1, string[] in2, string in3) {
            this.getDropDownsAsync(in0, in1, in2, in3, null);
        }
        
        public void getDropDownsAsync(string in0, string[] in1, string[] in2, string in3, object userState) {
            if ((this.getDropDownsOperationCompleted == null)) {
                this.getDropDownsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDropDownsOperationCompleted);
            }
            this.InvokeAsync("getDropDowns", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getDropDownsOperationCompleted, userState);
        }
        
        private void OngetDropDownsOperationCompleted(object arg) {
            if ((this.getDropDownsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDropDownsCompleted(this, new getDropDownsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDropDownsForIssueCreateReturn")]
        public string getDropDownsForIssueCreate(string in0, string in1, string[] in2, string in3) {
            object[] results = this.Invoke("getDropDownsForIssueCreate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string)(results[0]));
        }
        
        public void getDropDownsForIssueCreateAsync(string in0, string in1, string[] in2, string in3) {
            this.getDropDownsForIssueCreateAsync(in0, in1, in2, in3, null);
        }
        
        public void getDropDownsForIssueCreateAsync(string in0, string in1, string[] in2, string in3, object userState) {
            if ((this.getDropDownsForIssueCreateOperationCompleted == null)) {
                this.getDropDownsForIssueCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDropDownsForIssueCreateOperationCompleted);
            }
            this.InvokeAsync("getDropDownsForIssueCreate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getDropDownsForIssueCreateOperationCompleted, userState);
        }
        
        private void OngetDropDownsForIssueCreateOperationCompleted(object arg) {
            if ((this.getDropDownsForIssueCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDropDownsForIssueCreateCompleted(this, new getDropDownsForIssueCreateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
