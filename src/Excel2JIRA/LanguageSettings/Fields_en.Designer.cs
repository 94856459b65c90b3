using System;

namespace Excel2JIRA.LanguageSettings
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    internal sealed partial class Fields_en : global::System.Configuration.ApplicationSettingsBase {
        
        private static Fields_en defaultInstance = ((Fields_en)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Fields_en())));
        
        public static Fields_en Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Key")]
        public string KEY {
            get {
                return ((string)(this["KEY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Issue Type")]
        public string ISSUE_TYPE {
            get {
                return ((string)(this["ISSUE_TYPE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Status")]
        public string STATUS {
            get {
                return ((string)(this["STATUS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Priority")]
        public string PRIORITY {
            get {
                return ((string)(this["PRIORITY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Resolution")]
        public string RESOLUTION {
            get {
                return ((string)(this["RESOLUTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Component/s")]
        public string COMPONENTS {
            get {
                return ((string)(this["COMPONENTS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fix Version/s")]
        public string FIX_VERSIONS {
            get {
                return ((string)(this["FIX_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Affects Version/s")]
        public string AFFECTS_VERSIONS {
            get {
                return ((string)(this["AFFECTS_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Summary")]
        public string SUMMARY {
            get {
                return ((string)(this["SUMMARY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Description")]
        public string DESCRIPTION {
            get {
                return ((string)(this["DESCRIPTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Project")]
        public string PROJECT {
            get {
                return ((string)(this["PROJECT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Assignee")]
        public string ASSIGNEE {
            get {
                return ((string)(this["ASSIGNEE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Reporter")]
        public string REPORTER {
            get {
                return ((string)(this["REPORTER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Created")]
        public string CREATED {
            get {
                return ((string)(this["CREATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Updated")]
        public string UPDATED {
            get {
                return ((string)(this["UPDATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Due Date")]
        public string DUE_DATE {
            get {
                return ((string)(this["DUE_DATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Environment")]
        public string ENVIRONMENT {
            get {
                return ((string)(this["ENVIRONMENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Original Estimate")]
        public string ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Labels")]
        public string LABELS {
            get {
                return ((string)(this["LABELS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Images")]
        public string IMAGES {
            get {
                return ((string)(this["IMAGES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Issue Links")]
        public string ISSUE_LINKS {
            get {
                return ((string)(this["ISSUE_LINKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Progress")]
        public string PROGRESS {
            get {
                return ((string)(this["PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Remaining Estimate")]
        public string REMAINING_ESTIMATE {
            get {
                return ((string)(this["REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Resolved")]
        public string RESOLVED {
            get {
                return ((string)(this["RESOLVED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sub-Tasks")]
        public string SUB_TASKS {
            get {
                return ((string)(this["SUB_TASKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Time Spent")]
        public string TIME_SPENT {
            get {
                return ((string)(this["TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Votes")]
        public string VOTES {
            get {
                return ((string)(this["VOTES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Work Ratio")]
        public string WORK_RATIO {
            get {
                return ((string)(this["WORK_RATIO"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Original Estimate")]
        public string SUM_ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["SUM_ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Progress")]
        public string SUM_PROGRESS {
            get {
                return ((string)(this["SUM_PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Remaining Estimate")]
        public string SUM_REMAINING_ESTIMATE {
            get {
                return ((string)(this["SUM_REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Time Spent")]
        public string SUM_TIME_SPENT {
            get {
                return ((string)(this["SUM_TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Security Level")]
        public string SECURITY_LEVEL {
            get {
                return ((string)(this["SECURITY_LEVEL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Time Tracking")]
        public string TIME_TRACKING {
            get {
                return ((string)(this["TIME_TRACKING"]));
            }
        }
    }
}
