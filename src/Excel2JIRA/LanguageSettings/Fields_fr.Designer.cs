using System;

namespace Excel2JIRA.LanguageSettings
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    internal sealed partial class Fields_fr : global::System.Configuration.ApplicationSettingsBase {
        
        private static Fields_fr defaultInstance = ((Fields_fr)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Fields_fr())));
        
        public static Fields_fr Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Clé")]
        public string KEY {
            get {
                return ((string)(this["KEY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Type de demande")]
        public string ISSUE_TYPE {
            get {
                return ((string)(this["ISSUE_TYPE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("État")]
        public string STATUS {
            get {
                return ((string)(this["STATUS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Priorité")]
        public string PRIORITY {
            get {
                return ((string)(this["PRIORITY"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Résolution")]
        public string RESOLUTION {
            get {
                return ((string)(this["RESOLUTION"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Composants")]
        public string COMPONENTS {
            get {
                return ((string)(this["COMPONENTS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Versions corrigées")]
        public string FIX_VERSIONS {
            get {
                return ((string)(this["FIX_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Affecte la/les version(s)")]
        public string AFFECTS_VERSIONS {
            get {
                return ((string)(this["AFFECTS_VERSIONS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Résumé")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Projet")]
        public string PROJECT {
            get {
                return ((string)(this["PROJECT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Responsable")]
        public string ASSIGNEE {
            get {
                return ((string)(this["ASSIGNEE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rapporteur")]
        public string REPORTER {
            get {
                return ((string)(this["REPORTER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Création")]
        public string CREATED {
            get {
                return ((string)(this["CREATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Mise à jour")]
        public string UPDATED {
            get {
                return ((string)(this["UPDATED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Date d'échéance")]
        public string DUE_DATE {
            get {
                return ((string)(this["DUE_DATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Environnement")]
        public string ENVIRONMENT {
            get {
                return ((string)(this["ENVIRONMENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Estimation originale")]
        public string ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Étiquettes")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Liens de la demande")]
        public string ISSUE_LINKS {
            get {
                return ((string)(this["ISSUE_LINKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Progression")]
        public string PROGRESS {
            get {
                return ((string)(this["PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Estimation restante")]
        public string REMAINING_ESTIMATE {
            get {
                return ((string)(this["REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Résolue")]
        public string RESOLVED {
            get {
                return ((string)(this["RESOLVED"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sous-tâches")]
        public string SUB_TASKS {
            get {
                return ((string)(this["SUB_TASKS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Temps consacré")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("Ratio de travail")]
        public string WORK_RATIO {
            get {
                return ((string)(this["WORK_RATIO"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Estimation originale")]
        public string SUM_ORIGINAL_ESTIMATE {
            get {
                return ((string)(this["SUM_ORIGINAL_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Progression")]
        public string SUM_PROGRESS {
            get {
                return ((string)(this["SUM_PROGRESS"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Estimation restante")]
        public string SUM_REMAINING_ESTIMATE {
            get {
                return ((string)(this["SUM_REMAINING_ESTIMATE"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Σ Temps consacré")]
        public string SUM_TIME_SPENT {
            get {
                return ((string)(this["SUM_TIME_SPENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Niveau de sécurité")]
        public string SECURITY_LEVEL {
            get {
                return ((string)(this["SECURITY_LEVEL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Suivi du temps")]
        public string TIME_TRACKING {
            get {
                return ((string)(this["TIME_TRACKING"]));
            }
        }
    }
}
