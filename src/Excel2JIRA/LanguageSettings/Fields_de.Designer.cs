using System;

namespace Excel2JIRA.LanguageSettings
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    internal sealed partial class Fields_de : global::System.Configuration.ApplicationSettingsBase {
        
        private static Fields_de defaultInstance = ((Fields_de)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Fields_de())));
        
        public static Fields_de Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Schlüssel")]
        public string KEY {
            get {
                return ((string)(this["KEY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Vorgangstyp")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Priorität")]
        public string PRIORITY {
            get {
                return ((string)(this["PRIORITY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lösung")]
        public string RESOLUTION {
            get {
                return ((string)(this["RESOLUTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Komponente(n)")]
        public string COMPONENTS {
            get {
                return ((string)(this["COMPONENTS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lösungsversion(en)")]
        public string FIX_VERSIONS {
            get {
                return ((string)(this["FIX_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("betrifft Version(en)")]
        public string AFFECTS_VERSIONS {
            get {
                return ((string)(this["AFFECTS_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Zusammenfassung")]
        public string SUMMARY {
            get {
                return ((string)(this["SUMMARY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Beschreibung")]
        public string DESCRIPTION {
            get {
                return ((string)(this["DESCRIPTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Projekt")]
        public string PROJECT {
            get {
                return ((string)(this["PROJECT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bearbeiter")]
        public string ASSIGNEE {
            get {
                return ((string)(this["ASSIGNEE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Autor")]
        public string REPORTER {
            get {
                return ((string)(this["REPORTER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Erstellt")]
        public string CREATED {
            get {
                return ((string)(this["CREATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Aktualisiert")]
        public string UPDATED {
            get {
                return ((string)(this["UPDATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fälligkeitsdatum")]
        public string DUE_DATE {
            get {
                return ((string)(this["DUE_DATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Umgebung")]
        public string ENVIRONMENT {
            get {
                return ((string)(this["ENVIRONMENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ursprüngliche Schätzung")]
        public string ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Stichwörter")]
        public string LABELS {
            get {
                return ((string)(this["LABELS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bilder")]
        public string IMAGES {
            get {
                return ((string)(this["IMAGES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Verknüpfte Vorgänge")]
        public string ISSUE_LINKS {
            get {
                return ((string)(this["ISSUE_LINKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fortschritt")]
        public string PROGRESS {
            get {
                return ((string)(this["PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Verbleibende Schätzung")]
        public string REMAINING_ESTIMATE {
            get {
                return ((string)(this["REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Erledigt")]
        public string RESOLVED {
            get {
                return ((string)(this["RESOLVED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unteraufgaben")]
        public string SUB_TASKS {
            get {
                return ((string)(this["SUB_TASKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Benötigte Zeit")]
        public string TIME_SPENT {
            get {
                return ((string)(this["TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Stimmen")]
        public string VOTES {
            get {
                return ((string)(this["VOTES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Verhältnis tatsächlicher zu geschätzter Arbeit")]
        public string WORK_RATIO {
            get {
                return ((string)(this["WORK_RATIO"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Ursprüngliche Schätzung")]
        public string SUM_ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["SUM_ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Fortschritt")]
        public string SUM_PROGRESS {
            get {
                return ((string)(this["SUM_PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Verbleibende Schätzung")]
        public string SUM_REMAINING_ESTIMATE {
            get {
                return ((string)(this["SUM_REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Benötigte Zeit")]
        public string SUM_TIME_SPENT {
            get {
                return ((string)(this["SUM_TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sicherheitsstufe")]
        public string SECURITY_LEVEL {
            get {
                return ((string)(this["SECURITY_LEVEL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Zeitverfolgung")]
        public string TIME_TRACKING {
            get {
                return ((string)(this["TIME_TRACKING"]));
            }
        }
    }
}
