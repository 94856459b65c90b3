using System;

namespace Excel2JIRA.LanguageSettings
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    internal sealed partial class Fields_pl : global::System.Configuration.ApplicationSettingsBase {
        
        private static Fields_pl defaultInstance = ((Fields_pl)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Fields_pl())));
        
        public static Fields_pl Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Klucz")]
        public string KEY {
            get {
                return ((string)(this["KEY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Typ zgłoszenia")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Priorytet")]
        public string PRIORITY {
            get {
                return ((string)(this["PRIORITY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rozwiązanie")]
        public string RESOLUTION {
            get {
                return ((string)(this["RESOLUTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Komponenty")]
        public string COMPONENTS {
            get {
                return ((string)(this["COMPONENTS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wersje poprawek")]
        public string FIX_VERSIONS {
            get {
                return ((string)(this["FIX_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wersje, których dotyczy")]
        public string AFFECTS_VERSIONS {
            get {
                return ((string)(this["AFFECTS_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Podsumowanie")]
        public string SUMMARY {
            get {
                return ((string)(this["SUMMARY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Opis")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Osoba przypisana")]
        public string ASSIGNEE {
            get {
                return ((string)(this["ASSIGNEE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Zgłaszający")]
        public string REPORTER {
            get {
                return ((string)(this["REPORTER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Utworzono")]
        public string CREATED {
            get {
                return ((string)(this["CREATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Zaktualizowano")]
        public string UPDATED {
            get {
                return ((string)(this["UPDATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Termin")]
        public string DUE_DATE {
            get {
                return ((string)(this["DUE_DATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Środowisko")]
        public string ENVIRONMENT {
            get {
                return ((string)(this["ENVIRONMENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pierwotne oszacowanie")]
        public string ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Etykiety")]
        public string LABELS {
            get {
                return ((string)(this["LABELS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Obrazy")]
        public string IMAGES {
            get {
                return ((string)(this["IMAGES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Powiązania zgłoszeń")]
        public string ISSUE_LINKS {
            get {
                return ((string)(this["ISSUE_LINKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Postęp")]
        public string PROGRESS {
            get {
                return ((string)(this["PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pozostałe oszacowanie")]
        public string REMAINING_ESTIMATE {
            get {
                return ((string)(this["REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rozwiązano")]
        public string RESOLVED {
            get {
                return ((string)(this["RESOLVED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Podzadania")]
        public string SUB_TASKS {
            get {
                return ((string)(this["SUB_TASKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Przepracowany czas")]
        public string TIME_SPENT {
            get {
                return ((string)(this["TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Głosy")]
        public string VOTES {
            get {
                return ((string)(this["VOTES"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Współczynnik pracy")]
        public string WORK_RATIO {
            get {
                return ((string)(this["WORK_RATIO"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Pierwotne oszacowanie")]
        public string SUM_ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["SUM_ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Postęp")]
        public string SUM_PROGRESS {
            get {
                return ((string)(this["SUM_PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Pozostałe oszacowanie")]
        public string SUM_REMAINING_ESTIMATE {
            get {
                return ((string)(this["SUM_REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Przepracowany czas")]
        public string SUM_TIME_SPENT {
            get {
                return ((string)(this["SUM_TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Poziom zabezpieczeń")]
        public string SECURITY_LEVEL {
            get {
                return ((string)(this["SECURITY_LEVEL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Śledzenie czasu")]
        public string TIME_TRACKING {
            get {
                return ((string)(this["TIME_TRACKING"]));
            }
        }
    }
}
