#pragma warning disable 1591

namespace Excel2JIRA.JiraSoapService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    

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
        
        public void getAllProjectsAsync() {
            this.getAllProjectsAsync(null);
        }
        
        public void getAllProjectsAsync(object userState) {
            if ((this.getAllProjectsOperationCompleted == null)) {
                this.getAllProjectsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllProjectsOperationCompleted);
            }
            this.InvokeAsync("getAllProjects", new object[0], this.getAllProjectsOperationCompleted, userState);
        }
        
        private void OngetAllProjectsOperationCompleted(object arg) {
            if ((this.getAllProjectsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllProjectsCompleted(this, new getAllProjectsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("isCustomFieldReturn")]
        public bool isCustomField(string in0, string in1) {
            object[] results = this.Invoke("isCustomField", new object[] {
                        in0,
                        in1});
            return ((bool)(results[0]));
        }
        
        public void isCustomFieldAsync(string in0, string in1) {
            this.isCustomFieldAsync(in0, in1, null);
        }
        
        public void isCustomFieldAsync(string in0, string in1, object userState) {
            if ((this.isCustomFieldOperationCompleted == null)) {
                this.isCustomFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisCustomFieldOperationCompleted);
            }
            this.InvokeAsync("isCustomField", new object[] {
                        in0,
                        in1}, this.isCustomFieldOperationCompleted, userState);
        }
        
        private void OnisCustomFieldOperationCompleted(object arg) {
            if ((this.isCustomFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isCustomFieldCompleted(this, new isCustomFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCustomFieldTypeReturn")]
        public string getCustomFieldType(string in0, string in1) {
            object[] results = this.Invoke("getCustomFieldType", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        public void getCustomFieldTypeAsync(string in0, string in1) {
            this.getCustomFieldTypeAsync(in0, in1, null);
        }
        
        public void getCustomFieldTypeAsync(string in0, string in1, object userState) {
            if ((this.getCustomFieldTypeOperationCompleted == null)) {
                this.getCustomFieldTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCustomFieldTypeOperationCompleted);
            }
            this.InvokeAsync("getCustomFieldType", new object[] {
                        in0,
                        in1}, this.getCustomFieldTypeOperationCompleted, userState);
        }
        
        private void OngetCustomFieldTypeOperationCompleted(object arg) {
            if ((this.getCustomFieldTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCustomFieldTypeCompleted(this, new getCustomFieldTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTimeSpentReturn")]
        public long getTimeSpent(string in0, string in1) {
            object[] results = this.Invoke("getTimeSpent", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getTimeSpentAsync(string in0, string in1) {
            this.getTimeSpentAsync(in0, in1, null);
        }
        
        public void getTimeSpentAsync(string in0, string in1, object userState) {
            if ((this.getTimeSpentOperationCompleted == null)) {
                this.getTimeSpentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTimeSpentOperationCompleted);
            }
            this.InvokeAsync("getTimeSpent", new object[] {
                        in0,
                        in1}, this.getTimeSpentOperationCompleted, userState);
        }
        
        private void OngetTimeSpentOperationCompleted(object arg) {
            if ((this.getTimeSpentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTimeSpentCompleted(this, new getTimeSpentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCustomFieldValueReturn")]
        public string getCustomFieldValue(string in0, string in1, string in2) {
            object[] results = this.Invoke("getCustomFieldValue", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        public void getCustomFieldValueAsync(string in0, string in1, string in2) {
            this.getCustomFieldValueAsync(in0, in1, in2, null);
        }
        
        public void getCustomFieldValueAsync(string in0, string in1, string in2, object userState) {
            if ((this.getCustomFieldValueOperationCompleted == null)) {
                this.getCustomFieldValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCustomFieldValueOperationCompleted);
            }
            this.InvokeAsync("getCustomFieldValue", new object[] {
                        in0,
                        in1,
                        in2}, this.getCustomFieldValueOperationCompleted, userState);
        }
        
        private void OngetCustomFieldValueOperationCompleted(object arg) {
            if ((this.getCustomFieldValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCustomFieldValueCompleted(this, new getCustomFieldValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOriginalEstimateReturn")]
        public long getOriginalEstimate(string in0, string in1) {
            object[] results = this.Invoke("getOriginalEstimate", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getOriginalEstimateAsync(string in0, string in1) {
            this.getOriginalEstimateAsync(in0, in1, null);
        }
        
        public void getOriginalEstimateAsync(string in0, string in1, object userState) {
            if ((this.getOriginalEstimateOperationCompleted == null)) {
                this.getOriginalEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOriginalEstimateOperationCompleted);
            }
            this.InvokeAsync("getOriginalEstimate", new object[] {
                        in0,
                        in1}, this.getOriginalEstimateOperationCompleted, userState);
        }
        
        private void OngetOriginalEstimateOperationCompleted(object arg) {
            if ((this.getOriginalEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOriginalEstimateCompleted(this, new getOriginalEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRemainingEstimateReturn")]
        public long getRemainingEstimate(string in0, string in1) {
            object[] results = this.Invoke("getRemainingEstimate", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getRemainingEstimateAsync(string in0, string in1) {
            this.getRemainingEstimateAsync(in0, in1, null);
        }
        
        public void getRemainingEstimateAsync(string in0, string in1, object userState) {
            if ((this.getRemainingEstimateOperationCompleted == null)) {
                this.getRemainingEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRemainingEstimateOperationCompleted);
            }
            this.InvokeAsync("getRemainingEstimate", new object[] {
                        in0,
                        in1}, this.getRemainingEstimateOperationCompleted, userState);
        }
        
        private void OngetRemainingEstimateOperationCompleted(object arg) {
            if ((this.getRemainingEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRemainingEstimateCompleted(this, new getRemainingEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        public void setOriginalEstimate(string in0, string in1, long in2) {
            this.Invoke("setOriginalEstimate", new object[] {
                        in0,
                        in1,
                        in2});
        }
        
        public void setOriginalEstimateAsync(string in0, string in1, long in2) {
            this.setOriginalEstimateAsync(in0, in1, in2, null);
        }
        
        public void setOriginalEstimateAsync(string in0, string in1, long in2, object userState) {
            if ((this.setOriginalEstimateOperationCompleted == null)) {
                this.setOriginalEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetOriginalEstimateOperationCompleted);
            }
            this.InvokeAsync("setOriginalEstimate", new object[] {
                        in0,
                        in1,
                        in2}, this.setOriginalEstimateOperationCompleted, userState);
        }
        
        private void OnsetOriginalEstimateOperationCompleted(object arg) {
            if ((this.setOriginalEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setOriginalEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        public void setRemainingEstimate(string in0, string in1, long in2) {
            this.Invoke("setRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2});
        }
        
        public void setRemainingEstimateAsync(string in0, string in1, long in2) {
            this.setRemainingEstimateAsync(in0, in1, in2, null);
        }
        
        public void setRemainingEstimateAsync(string in0, string in1, long in2, object userState) {
            if ((this.setRemainingEstimateOperationCompleted == null)) {
                this.setRemainingEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetRemainingEstimateOperationCompleted);
            }
            this.InvokeAsync("setRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2}, this.setRemainingEstimateOperationCompleted, userState);
        }
        
        private void OnsetRemainingEstimateOperationCompleted(object arg) {
            if ((this.setRemainingEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setRemainingEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIssueTypeIdByNameReturn")]
        public string getIssueTypeIdByName(string in0, string in1, string in2) {
            object[] results = this.Invoke("getIssueTypeIdByName", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        public void getIssueTypeIdByNameAsync(string in0, string in1, string in2) {
            this.getIssueTypeIdByNameAsync(in0, in1, in2, null);
        }
        
        public void getIssueTypeIdByNameAsync(string in0, string in1, string in2, object userState) {
            if ((this.getIssueTypeIdByNameOperationCompleted == null)) {
                this.getIssueTypeIdByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIssueTypeIdByNameOperationCompleted);
            }
            this.InvokeAsync("getIssueTypeIdByName", new object[] {
                        in0,
                        in1,
                        in2}, this.getIssueTypeIdByNameOperationCompleted, userState);
        }
        
        private void OngetIssueTypeIdByNameOperationCompleted(object arg) {
            if ((this.getIssueTypeIdByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIssueTypeIdByNameCompleted(this, new getIssueTypeIdByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDateTimeFormatReturn")]
        public string getDateTimeFormat(string in0) {
            object[] results = this.Invoke("getDateTimeFormat", new object[] {
                        in0});
            return ((string)(results[0]));
        }
        
        public void getDateTimeFormatAsync(string in0) {
            this.getDateTimeFormatAsync(in0, null);
        }
        
        public void getDateTimeFormatAsync(string in0, object userState) {
            if ((this.getDateTimeFormatOperationCompleted == null)) {
                this.getDateTimeFormatOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDateTimeFormatOperationCompleted);
            }
            this.InvokeAsync("getDateTimeFormat", new object[] {
                        in0}, this.getDateTimeFormatOperationCompleted, userState);
        }
        
        private void OngetDateTimeFormatOperationCompleted(object arg) {
            if ((this.getDateTimeFormatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDateTimeFormatCompleted(this, new getDateTimeFormatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWorkRatioReturn")]
        public long getWorkRatio(string in0, string in1) {
            object[] results = this.Invoke("getWorkRatio", new object[] {
                        in0,
                        in1});
            return ((long)(results[0]));
        }
        
        public void getWorkRatioAsync(string in0, string in1) {
            this.getWorkRatioAsync(in0, in1, null);
        }
        
        public void getWorkRatioAsync(string in0, string in1, object userState) {
            if ((this.getWorkRatioOperationCompleted == null)) {
                this.getWorkRatioOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorkRatioOperationCompleted);
            }
            this.InvokeAsync("getWorkRatio", new object[] {
                        in0,
                        in1}, this.getWorkRatioOperationCompleted, userState);
        }
        
        private void OngetWorkRatioOperationCompleted(object arg) {
            if ((this.getWorkRatioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorkRatioCompleted(this, new getWorkRatioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        public void addWorklogWithNewRemainingEstimate(string in0, string in1, string in2, System.DateTime in3, string in4) {
            this.Invoke("addWorklogWithNewRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
        }
        
        public void addWorklogWithNewRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3, string in4) {
            this.addWorklogWithNewRemainingEstimateAsync(in0, in1, in2, in3, in4, null);
        }
        
        public void addWorklogWithNewRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3, string in4, object userState) {
            if ((this.addWorklogWithNewRemainingEstimateOperationCompleted == null)) {
                this.addWorklogWithNewRemainingEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogWithNewRemainingEstimateOperationCompleted);
            }
            this.InvokeAsync("addWorklogWithNewRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.addWorklogWithNewRemainingEstimateOperationCompleted, userState);
        }
        
        private void OnaddWorklogWithNewRemainingEstimateOperationCompleted(object arg) {
            if ((this.addWorklogWithNewRemainingEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogWithNewRemainingEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="addWorklogWithNewRemainingEstimate1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.rpc.jira.atlassian.com", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("addWorklogWithNewRemainingEstimateReturn")]
        public RemoteWorklog addWorklogWithNewRemainingEstimate(string in0, string in1, RemoteWorklog in2, string in3) {
            object[] results = this.Invoke("addWorklogWithNewRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((RemoteWorklog)(results[0]));
        }
        
        public void addWorklogWithNewRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2, string in3) {
            this.addWorklogWithNewRemainingEstimate1Async(in0, in1, in2, in3, null);
        }
        
        public void addWorklogWithNewRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2, string in3, object userState) {
            if ((this.addWorklogWithNewRemainingEstimate1OperationCompleted == null)) {
                this.addWorklogWithNewRemainingEstimate1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogWithNewRemainingEstimate1OperationCompleted);
            }
            this.InvokeAsync("addWorklogWithNewRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.addWorklogWithNewRemainingEstimate1OperationCompleted, userState);
        }
        
        private void OnaddWorklogWithNewRemainingEstimate1OperationCompleted(object arg) {
            if ((this.addWorklogWithNewRemainingEstimate1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogWithNewRemainingEstimate1Completed(this, new addWorklogWithNewRemainingEstimate1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        public void addWorklogAndAutoAdjustRemainingEstimate(string in0, string in1, string in2, System.DateTime in3) {
            this.Invoke("addWorklogAndAutoAdjustRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
        }
        
        public void addWorklogAndAutoAdjustRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3) {
            this.addWorklogAndAutoAdjustRemainingEstimateAsync(in0, in1, in2, in3, null);
        }
        
        public void addWorklogAndAutoAdjustRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3, object userState) {
            if ((this.addWorklogAndAutoAdjustRemainingEstimateOperationCompleted == null)) {
                this.addWorklogAndAutoAdjustRemainingEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogAndAutoAdjustRemainingEstimateOperationCompleted);
            }
            this.InvokeAsync("addWorklogAndAutoAdjustRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.addWorklogAndAutoAdjustRemainingEstimateOperationCompleted, userState);
        }
        
        private void OnaddWorklogAndAutoAdjustRemainingEstimateOperationCompleted(object arg) {
            if ((this.addWorklogAndAutoAdjustRemainingEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogAndAutoAdjustRemainingEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="addWorklogAndAutoAdjustRemainingEstimate1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.rpc.jira.atlassian.com", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("addWorklogAndAutoAdjustRemainingEstimateReturn")]
        public RemoteWorklog addWorklogAndAutoAdjustRemainingEstimate(string in0, string in1, RemoteWorklog in2) {
            object[] results = this.Invoke("addWorklogAndAutoAdjustRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2});
            return ((RemoteWorklog)(results[0]));
        }
        
        public void addWorklogAndAutoAdjustRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2) {
            this.addWorklogAndAutoAdjustRemainingEstimate1Async(in0, in1, in2, null);
        }
        
        public void addWorklogAndAutoAdjustRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2, object userState) {
            if ((this.addWorklogAndAutoAdjustRemainingEstimate1OperationCompleted == null)) {
                this.addWorklogAndAutoAdjustRemainingEstimate1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogAndAutoAdjustRemainingEstimate1OperationCompleted);
            }
            this.InvokeAsync("addWorklogAndAutoAdjustRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2}, this.addWorklogAndAutoAdjustRemainingEstimate1OperationCompleted, userState);
        }
        
        private void OnaddWorklogAndAutoAdjustRemainingEstimate1OperationCompleted(object arg) {
            if ((this.addWorklogAndAutoAdjustRemainingEstimate1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogAndAutoAdjustRemainingEstimate1Completed(this, new addWorklogAndAutoAdjustRemainingEstimate1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        public void addWorklogAndRetainRemainingEstimate(string in0, string in1, string in2, System.DateTime in3) {
            this.Invoke("addWorklogAndRetainRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
        }
        
        public void addWorklogAndRetainRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3) {
            this.addWorklogAndRetainRemainingEstimateAsync(in0, in1, in2, in3, null);
        }
        
        public void addWorklogAndRetainRemainingEstimateAsync(string in0, string in1, string in2, System.DateTime in3, object userState) {
            if ((this.addWorklogAndRetainRemainingEstimateOperationCompleted == null)) {
                this.addWorklogAndRetainRemainingEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogAndRetainRemainingEstimateOperationCompleted);
            }
            this.InvokeAsync("addWorklogAndRetainRemainingEstimate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.addWorklogAndRetainRemainingEstimateOperationCompleted, userState);
        }
        
        private void OnaddWorklogAndRetainRemainingEstimateOperationCompleted(object arg) {
            if ((this.addWorklogAndRetainRemainingEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogAndRetainRemainingEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.rpc.jira.atlassian.com", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [System.Web.Services.WebMethodAttribute(MessageName="addWorklogAndRetainRemainingEstimate1")]
        [return: System.Xml.Serialization.SoapElementAttribute("addWorklogAndRetainRemainingEstimateReturn")]
        public RemoteWorklog addWorklogAndRetainRemainingEstimate(string in0, string in1, RemoteWorklog in2) {
            object[] results = this.Invoke("addWorklogAndRetainRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2});
            return ((RemoteWorklog)(results[0]));
        }
        
        public void addWorklogAndRetainRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2) {
            this.addWorklogAndRetainRemainingEstimate1Async(in0, in1, in2, null);
        }
        
        public void addWorklogAndRetainRemainingEstimate1Async(string in0, string in1, RemoteWorklog in2, object userState) {
            if ((this.addWorklogAndRetainRemainingEstimate1OperationCompleted == null)) {
                this.addWorklogAndRetainRemainingEstimate1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWorklogAndRetainRemainingEstimate1OperationCompleted);
            }
            this.InvokeAsync("addWorklogAndRetainRemainingEstimate1", new object[] {
                        in0,
                        in1,
                        in2}, this.addWorklogAndRetainRemainingEstimate1OperationCompleted, userState);
        }
        
        private void OnaddWorklogAndRetainRemainingEstimate1OperationCompleted(object arg) {
            if ((this.addWorklogAndRetainRemainingEstimate1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWorklogAndRetainRemainingEstimate1Completed(this, new addWorklogAndRetainRemainingEstimate1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUserLocaleReturn")]
        public string getUserLocale(string in0, string in1) {
            object[] results = this.Invoke("getUserLocale", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        public void getUserLocaleAsync(string in0, string in1) {
            this.getUserLocaleAsync(in0, in1, null);
        }
        
        public void getUserLocaleAsync(string in0, string in1, object userState) {
            if ((this.getUserLocaleOperationCompleted == null)) {
                this.getUserLocaleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserLocaleOperationCompleted);
            }
            this.InvokeAsync("getUserLocale", new object[] {
                        in0,
                        in1}, this.getUserLocaleOperationCompleted, userState);
        }
        
        private void OngetUserLocaleOperationCompleted(object arg) {
            if ((this.getUserLocaleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserLocaleCompleted(this, new getUserLocaleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRequiredFieldsReturn")]
        public string[] getRequiredFields(string in0, string in1, string in2) {
            object[] results = this.Invoke("getRequiredFields", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string[])(results[0]));
        }
        
        public void getRequiredFieldsAsync(string in0, string in1, string in2) {
            this.getRequiredFieldsAsync(in0, in1, in2, null);
        }
        
        public void getRequiredFieldsAsync(string in0, string in1, string in2, object userState) {
            if ((this.getRequiredFieldsOperationCompleted == null)) {
                this.getRequiredFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRequiredFieldsOperationCompleted);
            }
            this.InvokeAsync("getRequiredFields", new object[] {
                        in0,
                        in1,
                        in2}, this.getRequiredFieldsOperationCompleted, userState);
        }
        
        private void OngetRequiredFieldsOperationCompleted(object arg) {
            if ((this.getRequiredFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRequiredFieldsCompleted(this, new getRequiredFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="getRequiredFields1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://soap.excel2jira.plugin.jira.tt.com.pl", ResponseNamespace="http://localhost:8080/rpc/soap/excel2jirasoapservice")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRequiredFieldsReturn")]
        public string[] getRequiredFields(string[] in0) {
            object[] results = this.Invoke("getRequiredFields1", new object[] {
                        in0});
            return ((string[])(results[0]));
        }
        
        public void getRequiredFields1Async(string[] in0) {
            this.getRequiredFields1Async(in0, null);
        }
    }
}

#pragma warning restore 1591
