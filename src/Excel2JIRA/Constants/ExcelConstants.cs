/*
 * Holds the issue sheet's fixed layout and header names, and translates localized column titles
 * into those canonical English names. InitExcelConstants picks a settings object for the user
 * locale and one for the JIRA locale. SetFieldsLocale turns each into a map from localized text to
 * canonical header, plus the inverse map. The three availability methods pass a name through the
 * user-locale map, then switch on the canonical name to write or read one static flag. All state
 * is static and shared, and until SetFieldsLocale runs the maps are empty, so names match only in
 * canonical form.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Excel2JIRA.LanguageSettings;

namespace Excel2JIRA.Constants
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly; every member is
    /// static and nothing here needs an instance.
    /// </summary>
    class ExcelConstants
    {
        /// <summary>
        /// Both separators are const, so their text is copied into each calling assembly at compile
        /// time; changing one needs those callers rebuilt to see the new value.
        /// </summary>
        public const string COLUMN_SEPARATOR = "$&col_sep&$";
        public const string OPTION_SEPARATOR = "$&opt_sep&$";
        /// <summary>
        /// Unlike the constants above, this is a static field, read once when the class is first
        /// initialized from the culture of the thread doing so: for example "," under en-US and ";"
        /// under de-DE. Later culture changes do not update it. Since it is not readonly, any code
        /// can reassign it for every user of the class.
        /// </summary>
        public static string LINE_SEPARATOR = CultureInfo.CurrentCulture.TextInfo.ListSeparator;


        /// <summary>
        /// TableRowIndex is defined from this value, so changing it moves the header row and the
        /// first data row together: with 4, headers sit in row 4 and data begins in row 5.
        /// </summary>
        public const int HEADER_ROW = 4;

        /// <summary>
        /// The issue table: its header row and its first column. Data rows start one below the
        /// header row.
        /// </summary>
        public const int TableRowIndex = HEADER_ROW;
        public const int FirstColumn = 1;

        /// <summary>
        /// Canonical English header names. They are the values of both locale maps, the labels of
        /// the switch cases in the availability methods, and the strings a name must equal exactly
        /// after translation. They must stay distinct: a repeated value would be a duplicate case
        /// label, which does not compile, and would make the inverse maps throw on Add. Matching is
        /// ordinal and case-sensitive, so "summary" does not reach the Summary case.
        /// </summary>
        public const string KEY_HEADER = "Key";
        public const string ISSUE_TYPE_HEADER = "Issue Type";
        public const string STATUS_HEADER = "Status";
        public const string PRIORITY_HEADER = "Priority";
        public const string RESOLUTION_HEADER = "Resolution";
        public const string COMPONENTS_HEADER = "Component/s";
        public const string FIX_VERSIONS_HEADER = "Fix Version/s";
        public const string AFFECTS_VERSIONS_HEADER = "Affects Version/s";
        public const string SUMMARY_HEADER = "Summary";
        public const string DESCRIPTION_HEADER = "Description";
        public const string PROJECT_HEADER = "Project";
        public const string ASSIGNEE_HEADER = "Assignee";
        public const string REPORTER_HEADER = "Reporter";
        public const string CREATED_HEADER = "Created";
        public const string UPDATED_HEADER = "Updated";
        public const string DUE_DATE_HEADER = "Due Date";
        public const string ENVIRONMENT_HEADER = "Environment";
        public const string ORIGINAL_ESTIMATE_HEADER = "Original Estimate";
        public const string LABELS_HEADER = "Labels";
        public const string IMAGES_HEADER = "Images";
        public const string ISSUE_LINKS_HEADER = "Issue Links";
        public const string PROGRESS_HEADER = "Progress";
        public const string REMAINING_ESTIMATE_HEADER = "Remaining Estimate";
        public const string RESOLVED_HEADER = "Resolved";
        public const string SUB_TASKS_HEADER = "Sub-Tasks";
        public const string TIME_SPENT_HEADER = "Time Spent";
        public const string VOTES_HEADER = "Votes";
        public const string WORK_RATIO_HEADER = "Work Ratio";
        /// <summary>
        /// The four summed headers begin with the Greek capital sigma and a space. A name must
        /// carry that exact character to match; a plain "Original Estimate" selects the unsummed
        /// header instead.
        /// </summary>
        public const string SUM_ORIGINAL_ESTIMATE_HEADER = "Σ Original Estimate";
        public const string SUM_PROGRESS_HEADER = "Σ Progress";
        public const string SUM_REMAINING_ESTIMATE_HEADER = "Σ Remaining Estimate";
        public const string SUM_TIME_SPENT_HEADER = "Σ Time Spent";
        public const string SECURITY_LEVEL_HEADER = "Security Level";
        /// <summary>
        /// Time Tracking takes part in both locale maps but has no availability flag below. The
        /// setters therefore ignore it, and IsHeaderAvailable answers for it through its default
        /// branch.
        /// </summary>
        public const string TIME_TRACKING_HEADER = "Time Tracking";



        /// <summary>
        /// Maps text from the user-locale settings to the canonical header, such as the localized
        /// title of the summary column to "Summary". It starts empty and is replaced, not cleared,
        /// by SetFieldsLocale. The availability methods use only this map, never the JIRA one, to
        /// translate names.
        /// </summary>
        private static Dictionary<string, string> localeUserFields = new Dictionary<string, string>();
        /// <summary>
        /// Inverse of the user map, from canonical header to localized text. It is rebuilt from the
        /// user map in the same call, so once SetFieldsLocale completes the two describe the same
        /// 34 pairs.
        /// </summary>
        private static Dictionary<string, string> localeUserFieldsInv = new Dictionary<string, string>();
        /// <summary>
        /// The same pair of maps built from the JIRA-locale settings. They can differ from the user
        /// maps when the two locales resolve to different languages, for example French user text
        /// against English JIRA text.
        /// </summary>
        private static Dictionary<string, string> localeJIRAFields = new Dictionary<string, string>();
        private static Dictionary<string, string> localeJIRAFieldsInv = new Dictionary<string, string>();

        /// <summary>
        /// Each property returns whatever dictionary the field holds at the time of the call. A
        /// caller that kept a reference from before SetFieldsLocale keeps the old, possibly empty,
        /// dictionary. The returned object is the live, mutable one, so any Add or Remove by a
        /// caller changes the mapping for the whole program.
        /// </summary>
        public static Dictionary<string, string> LocaleUserFields
        {
            get { return ExcelConstants.localeUserFields; }
        }

        public static Dictionary<string, string> LocaleUserFieldsInv
        {
            get { return ExcelConstants.localeUserFieldsInv; }
        }


        public static Dictionary<string, string> LocaleJIRAFields
        {
            get { return ExcelConstants.localeJIRAFields; }
        }

        public static Dictionary<string, string> LocaleJIRAFieldsInv
        {
            get { return ExcelConstants.localeJIRAFieldsInv; }
        }
        /// <summary>
        /// Public, static and not readonly, so every user of the class sees whatever was last
        /// assigned, starting from Color.Orange.
        /// </summary>
        public static Color COLOR_EDIT = Color.Orange;

        /// <summary>
        /// Picks a settings object for each of two locale strings read from
        /// InstanceManager.Instance.JiraConnector, then builds the maps through SetFieldsLocale. It
        /// must run after that connector exists and has its locales set, and before any lookup that
        /// expects localized names to translate. Rerunning it discards and rebuilds all four maps.
        /// </summary>
        public static void InitExcelConstants()
        {
            string culture = InstanceManager.Instance.JiraConnector.UserLocale;
            ApplicationSettingsBase usersSettings;
            // Each chain tests substrings in the fixed order de, pl, ru, fr, es, tr and takes the
            // first hit; anything else, including null or "ja_JP", falls back to English.
            // String.Contains is ordinal and case-sensitive and matches anywhere in the string, so
            // "de_DE" and "de-CH" both pick German while "DE" does not.
            if (culture != null && culture.Contains("de"))
                usersSettings = Fields_de.Default;
            else if (culture != null && culture.Contains("pl"))
                usersSettings = Fields_pl.Default;
            else if (culture != null && culture.Contains("ru"))
                usersSettings = Fields_ru.Default;
            else if (culture != null && culture.Contains("fr"))
                usersSettings = Fields_fr.Default;
            else if (culture != null && culture.Contains("es"))
                usersSettings = Fields_es.Default;
            else if (culture != null && culture.Contains("tr"))
                usersSettings = Fields_tr.Default;
            else
                usersSettings = Fields_en.Default;
                                
            // The variable is reused for the JIRA locale, which goes through an independent copy
            // of the same chain, so the two choices can differ. A user locale of "fr_FR" with a
            // null JIRA locale yields French user maps and English JIRA maps.
            culture = InstanceManager.Instance.JiraConnector.JIRALocale;
            ApplicationSettingsBase jiraSettings;
            if (culture != null && culture.Contains("de"))
                jiraSettings = Fields_de.Default;
            else if (culture != null && culture.Contains("pl"))
                jiraSettings = Fields_pl.Default;
            else if (culture != null && culture.Contains("ru"))
                jiraSettings = Fields_ru.Default;
            else if (culture != null && culture.Contains("fr"))
                jiraSettings = Fields_fr.Default;
            else if (culture != null && culture.Contains("es"))
                jiraSettings = Fields_es.Default;
            else if (culture != null && culture.Contains("tr"))
                jiraSettings = Fields_tr.Default;
            else
                jiraSettings = Fields_en.Default;

            SetFieldsLocale(usersSettings, jiraSettings);
        }

        /// <summary>
        /// Builds, in order, the user map, its inverse, the JIRA map and its inverse, each as a
        /// fresh dictionary of 34 entries read by property name from the given settings. Either
        /// argument may be any settings object defining these property names, and both may be the
        /// same object. Each field is assigned before it is filled. If an Add throws partway, that
        /// map is left half built, while maps not yet reached keep their earlier contents.
        /// </summary>
        public static void SetFieldsLocale(ApplicationSettingsBase usersSettings, ApplicationSettingsBase jiraSettings)
        {
            // A new instance rather than Clear, so a dictionary handed out earlier through the
            // property is left untouched.
            localeUserFields = new Dictionary<string, string>();
            // The key is the localized text and the value the canonical name. The settings indexer
            // throws when a name is not a defined property, and ToString throws on a null value.
            // Add throws ArgumentException when two properties in one settings object yield the
            // same text, for example if two columns share one translation.
            localeUserFields.Add(usersSettings["KEY"].ToString(), ExcelConstants.KEY_HEADER);
            localeUserFields.Add(usersSettings["ISSUE_TYPE"].ToString(), ExcelConstants.ISSUE_TYPE_HEADER);
            localeUserFields.Add(usersSettings["STATUS"].ToString(), ExcelConstants.STATUS_HEADER);
            localeUserFields.Add(usersSettings["PRIORITY"].ToString(), ExcelConstants.PRIORITY_HEADER);
            localeUserFields.Add(usersSettings["RESOLUTION"].ToString(), ExcelConstants.RESOLUTION_HEADER);
            localeUserFields.Add(usersSettings["COMPONENTS"].ToString(), ExcelConstants.COMPONENTS_HEADER);
            localeUserFields.Add(usersSettings["FIX_VERSIONS"].ToString(), ExcelConstants.FIX_VERSIONS_HEADER);
            localeUserFields.Add(usersSettings["AFFECTS_VERSIONS"].ToString(), ExcelConstants.AFFECTS_VERSIONS_HEADER);
            localeUserFields.Add(usersSettings["SUMMARY"].ToString(), ExcelConstants.SUMMARY_HEADER);
            localeUserFields.Add(usersSettings["DESCRIPTION"].ToString(), ExcelConstants.DESCRIPTION_HEADER);
            localeUserFields.Add(usersSettings["PROJECT"].ToString(), ExcelConstants.PROJECT_HEADER);
            localeUserFields.Add(usersSettings["ASSIGNEE"].ToString(), ExcelConstants.ASSIGNEE_HEADER);
            localeUserFields.Add(usersSettings["REPORTER"].ToString(), ExcelConstants.REPORTER_HEADER);
            localeUserFields.Add(usersSettings["CREATED"].ToString(), ExcelConstants.CREATED_HEADER);
            localeUserFields.Add(usersSettings["UPDATED"].ToString(), ExcelConstants.UPDATED_HEADER);
            localeUserFields.Add(usersSettings["DUE_DATE"].ToString(), ExcelConstants.DUE_DATE_HEADER);
            localeUserFields.Add(usersSettings["ENVIRONMENT"].ToString(), ExcelConstants.ENVIRONMENT_HEADER);
            localeUserFields.Add(usersSettings["ORIGINAL_ESTIMATE"].ToString(), ExcelConstants.ORIGINAL_ESTIMATE_HEADER);
            localeUserFields.Add(usersSettings["LABELS"].ToString(), ExcelConstants.LABELS_HEADER);
            localeUserFields.Add(usersSettings["IMAGES"].ToString(), ExcelConstants.IMAGES_HEADER);
            localeUserFields.Add(usersSettings["ISSUE_LINKS"].ToString(), ExcelConstants.ISSUE_LINKS_HEADER);
            localeUserFields.Add(usersSettings["PROGRESS"].ToString(), ExcelConstants.PROGRESS_HEADER);
            localeUserFields.Add(usersSettings["REMAINING_ESTIMATE"].ToString(), ExcelConstants.REMAINING_ESTIMATE_HEADER);
            localeUserFields.Add(usersSettings["RESOLVED"].ToString(), ExcelConstants.RESOLVED_HEADER);
            localeUserFields.Add(usersSettings["TIME_SPENT"].ToString(), ExcelConstants.TIME_SPENT_HEADER);
            localeUserFields.Add(usersSettings["SUB_TASKS"].ToString(), ExcelConstants.SUB_TASKS_HEADER);
            localeUserFields.Add(usersSettings["VOTES"].ToString(), ExcelConstants.VOTES_HEADER);
            localeUserFields.Add(usersSettings["WORK_RATIO"].ToString(), ExcelConstants.WORK_RATIO_HEADER);
            localeUserFields.Add(usersSettings["SUM_ORIGINAL_ESTIMATE"].ToString(), ExcelConstants.SUM_ORIGINAL_ESTIMATE_HEADER);
            localeUserFields.Add(usersSettings["SUM_PROGRESS"].ToString(), ExcelConstants.SUM_PROGRESS_HEADER);
            localeUserFields.Add(usersSettings["SUM_REMAINING_ESTIMATE"].ToString(), ExcelConstants.SUM_REMAINING_ESTIMATE_HEADER);
            localeUserFields.Add(usersSettings["SUM_TIME_SPENT"].ToString(), ExcelConstants.SUM_TIME_SPENT_HEADER);
            localeUserFields.Add(usersSettings["SECURITY_LEVEL"].ToString(), ExcelConstants.SECURITY_LEVEL_HEADER);
            localeUserFields.Add(usersSettings["TIME_TRACKING"].ToString(), ExcelConstants.TIME_TRACKING_HEADER);

            // The inverse is built by swapping each pair. Its keys are the 34 distinct canonical
            // constants, so these Add calls cannot collide even though the forward map's keys come
            // from settings.
            localeUserFieldsInv = new Dictionary<string, string>();
            foreach (var pair in localeUserFields)
            {
                localeUserFieldsInv.Add(pair.Value, pair.Key);
            }


            // Reads the same 34 property names from the JIRA-locale settings. This map is
            // independent of the user map, so the same localized text may appear in both.
            localeJIRAFields = new Dictionary<string, string>();
            localeJIRAFields.Add(jiraSettings["KEY"].ToString(), ExcelConstants.KEY_HEADER);
            localeJIRAFields.Add(jiraSettings["ISSUE_TYPE"].ToString(), ExcelConstants.ISSUE_TYPE_HEADER);
            localeJIRAFields.Add(jiraSettings["STATUS"].ToString(), ExcelConstants.STATUS_HEADER);
            localeJIRAFields.Add(jiraSettings["PRIORITY"].ToString(), ExcelConstants.PRIORITY_HEADER);
            localeJIRAFields.Add(jiraSettings["RESOLUTION"].ToString(), ExcelConstants.RESOLUTION_HEADER);
            localeJIRAFields.Add(jiraSettings["COMPONENTS"].ToString(), ExcelConstants.COMPONENTS_HEADER);
            localeJIRAFields.Add(jiraSettings["FIX_VERSIONS"].ToString(), ExcelConstants.FIX_VERSIONS_HEADER);
            localeJIRAFields.Add(jiraSettings["AFFECTS_VERSIONS"].ToString(), ExcelConstants.AFFECTS_VERSIONS_HEADER);
            localeJIRAFields.Add(jiraSettings["SUMMARY"].ToString(), ExcelConstants.SUMMARY_HEADER);
            localeJIRAFields.Add(jiraSettings["DESCRIPTION"].ToString(), ExcelConstants.DESCRIPTION_HEADER);
            localeJIRAFields.Add(jiraSettings["PROJECT"].ToString(), ExcelConstants.PROJECT_HEADER);
            localeJIRAFields.Add(jiraSettings["ASSIGNEE"].ToString(), ExcelConstants.ASSIGNEE_HEADER);
            localeJIRAFields.Add(jiraSettings["REPORTER"].ToString(), ExcelConstants.REPORTER_HEADER);
            localeJIRAFields.Add(jiraSettings["CREATED"].ToString(), ExcelConstants.CREATED_HEADER);
            localeJIRAFields.Add(jiraSettings["UPDATED"].ToString(), ExcelConstants.UPDATED_HEADER);
            localeJIRAFields.Add(jiraSettings["DUE_DATE"].ToString(), ExcelConstants.DUE_DATE_HEADER);
            localeJIRAFields.Add(jiraSettings["ENVIRONMENT"].ToString(), ExcelConstants.ENVIRONMENT_HEADER);
            localeJIRAFields.Add(jiraSettings["ORIGINAL_ESTIMATE"].ToString(), ExcelConstants.ORIGINAL_ESTIMATE_HEADER);
            localeJIRAFields.Add(jiraSettings["LABELS"].ToString(), ExcelConstants.LABELS_HEADER);
            localeJIRAFields.Add(jiraSettings["IMAGES"].ToString(), ExcelConstants.IMAGES_HEADER);
            localeJIRAFields.Add(jiraSettings["ISSUE_LINKS"].ToString(), ExcelConstants.ISSUE_LINKS_HEADER);
            localeJIRAFields.Add(jiraSettings["PROGRESS"].ToString(), ExcelConstants.PROGRESS_HEADER);
            localeJIRAFields.Add(jiraSettings["REMAINING_ESTIMATE"].ToString(), ExcelConstants.REMAINING_ESTIMATE_HEADER);
            localeJIRAFields.Add(jiraSettings["RESOLVED"].ToString(), ExcelConstants.RESOLVED_HEADER);
            localeJIRAFields.Add(jiraSettings["TIME_SPENT"].ToString(), ExcelConstants.TIME_SPENT_HEADER);
            localeJIRAFields.Add(jiraSettings["SUB_TASKS"].ToString(), ExcelConstants.SUB_TASKS_HEADER);
            localeJIRAFields.Add(jiraSettings["VOTES"].ToString(), ExcelConstants.VOTES_HEADER);
            localeJIRAFields.Add(jiraSettings["WORK_RATIO"].ToString(), ExcelConstants.WORK_RATIO_HEADER);
            localeJIRAFields.Add(jiraSettings["SUM_ORIGINAL_ESTIMATE"].ToString(), ExcelConstants.SUM_ORIGINAL_ESTIMATE_HEADER);
            localeJIRAFields.Add(jiraSettings["SUM_PROGRESS"].ToString(), ExcelConstants.SUM_PROGRESS_HEADER);
            localeJIRAFields.Add(jiraSettings["SUM_REMAINING_ESTIMATE"].ToString(), ExcelConstants.SUM_REMAINING_ESTIMATE_HEADER);
            localeJIRAFields.Add(jiraSettings["SUM_TIME_SPENT"].ToString(), ExcelConstants.SUM_TIME_SPENT_HEADER);
            localeJIRAFields.Add(jiraSettings["SECURITY_LEVEL"].ToString(), ExcelConstants.SECURITY_LEVEL_HEADER);
            localeJIRAFields.Add(jiraSettings["TIME_TRACKING"].ToString(), ExcelConstants.TIME_TRACKING_HEADER);
                        
            // Inverse of the JIRA map, built the same way and with the same guarantee of distinct
            // keys.
            localeJIRAFieldsInv = new Dictionary<string, string>();
            foreach (var pair in localeJIRAFields)
            {
                localeJIRAFieldsInv.Add(pair.Value, pair.Key);
            }

        }


        /// <summary>
        /// One flag per canonical header except Time Tracking, 33 in all. Each starts false, is
        /// static, lives for the process, and changes only through SetHeaderAvailable and
        /// SetHeaderUnavailable. Nothing resets them, so a flag once set stays set until it is
        /// explicitly cleared.
        /// </summary>
        private static bool IS_KEY_HEADER_AVAILABLE = false;
        private static bool IS_ISSUE_TYPE_HEADER_AVAILABLE = false;
        private static bool IS_STATUS_HEADER_AVAILABLE = false;
        private static bool IS_PRIORITY_HEADER_AVAILABLE = false;
        private static bool IS_RESOLUTION_HEADER_AVAILABLE = false;
        private static bool IS_COMPONENTS_HEADER_AVAILABLE = false;
        private static bool IS_FIX_VERSIONS_HEADER_AVAILABLE = false;
        private static bool IS_AFFECTS_VERSIONS_HEADER_AVAILABLE = false;
        private static bool IS_SUMMARY_HEADER_AVAILABLE = false;
        private static bool IS_DESCRIPTION_HEADER_AVAILABLE = false;
        private static bool IS_PROJECT_HEADER_AVAILABLE = false;
        private static bool IS_ASSIGNEE_HEADER_AVAILABLE = false;
        private static bool IS_REPORTER_HEADER_AVAILABLE = false;
        private static bool IS_CREATED_HEADER_AVAILABLE = false;
        private static bool IS_UPDATED_HEADER_AVAILABLE = false;
        private static bool IS_DUE_DATE_HEADER_AVAILABLE = false;
        private static bool IS_ENVIRONMENT_HEADER_AVAILABLE = false;
        private static bool IS_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = false;
        private static bool IS_LABELS_HEADER_AVAILABLE = false;
        private static bool IS_IMAGES_HEADER_AVAILABLE = false;
        private static bool IS_ISSUE_LINKS_HEADER_AVAILABLE = false;
        private static bool IS_PROGRESS_HEADER_AVAILABLE = false;
        /// <summary>
        /// This flag, under its own spelling, backs REMAINING_ESTIMATE_HEADER in all three
        /// switches.
        /// </summary>
        private static bool IS_REMANING_ESTIMATE_HEADER_AVAILABLE = false;
        private static bool IS_RESOLVED_HEADER_AVAILABLE = false;
        private static bool IS_SUB_TASKS_HEADER_AVAILABLE = false;
        private static bool IS_TIME_SPENT_HEADER_AVAILABLE = false;
        private static bool IS_VOTES_HEADER_AVAILABLE = false;
        private static bool IS_WORK_RATIO_HEADER_AVAILABLE = false;
        private static bool IS_SUM_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = false;
        private static bool IS_SUM_PROGRESS_HEADER_AVAILABLE = false;
        private static bool IS_SUM_REMAINING_ESTIMATE_HEADER_AVAILABLE = false;
        private static bool IS_SUM_TIME_SPENT_HEADER_AVAILABLE = false;
        private static bool IS_SECURITY_LEVEL_HEADER_AVAILABLE = false;
        
        

        





        

        



        

        

        



        /// <summary>
        /// Clears the flag for one header. The name is first translated through the user-locale
        /// map, so a localized title and the canonical English name reach the same case. If that
        /// map sends some localized text to "Summary", passing either string sets
        /// IS_SUMMARY_HEADER_AVAILABLE to false. A name matching no case changes nothing.
        /// </summary>
        public static void SetHeaderUnavailable(string headerName)
        {
            // ContainsKey on a null name throws ArgumentNullException. A name that is not a key,
            // including every name before the maps are built, is used as given, so it must then
            // equal a canonical constant exactly to match.
            var _headerName = LocaleUserFields.ContainsKey(headerName) ? LocaleUserFields[headerName] : headerName;
            switch (_headerName)
            {
                case ExcelConstants.KEY_HEADER:
                    ExcelConstants.IS_KEY_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.ISSUE_TYPE_HEADER:
                    ExcelConstants.IS_ISSUE_TYPE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.STATUS_HEADER:
                    ExcelConstants.IS_STATUS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.PRIORITY_HEADER:
                    ExcelConstants.IS_PRIORITY_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.RESOLUTION_HEADER:
                    ExcelConstants.IS_RESOLUTION_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.COMPONENTS_HEADER:
                    ExcelConstants.IS_COMPONENTS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.FIX_VERSIONS_HEADER:
                    ExcelConstants.IS_FIX_VERSIONS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.AFFECTS_VERSIONS_HEADER:
                    ExcelConstants.IS_AFFECTS_VERSIONS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUMMARY_HEADER:
                    ExcelConstants.IS_SUMMARY_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.DESCRIPTION_HEADER:
                    ExcelConstants.IS_DESCRIPTION_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.PROJECT_HEADER:
                    ExcelConstants.IS_PROJECT_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.ASSIGNEE_HEADER:
                    ExcelConstants.IS_ASSIGNEE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.REPORTER_HEADER:
                    ExcelConstants.IS_REPORTER_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.CREATED_HEADER:
                    ExcelConstants.IS_CREATED_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.UPDATED_HEADER:
                    ExcelConstants.IS_UPDATED_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.DUE_DATE_HEADER:
                    ExcelConstants.IS_DUE_DATE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.ENVIRONMENT_HEADER:
                    ExcelConstants.IS_ENVIRONMENT_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.ORIGINAL_ESTIMATE_HEADER:
                    ExcelConstants.IS_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.LABELS_HEADER:
                    ExcelConstants.IS_LABELS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.IMAGES_HEADER:
                    ExcelConstants.IS_IMAGES_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.ISSUE_LINKS_HEADER:
                    ExcelConstants.IS_ISSUE_LINKS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.PROGRESS_HEADER:
                    ExcelConstants.IS_PROGRESS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.REMAINING_ESTIMATE_HEADER:
                    ExcelConstants.IS_REMANING_ESTIMATE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.RESOLVED_HEADER:
                    ExcelConstants.IS_RESOLVED_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUB_TASKS_HEADER:
                    ExcelConstants.IS_SUB_TASKS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.TIME_SPENT_HEADER:
                    ExcelConstants.IS_TIME_SPENT_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.VOTES_HEADER:
                    ExcelConstants.IS_VOTES_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.WORK_RATIO_HEADER:
                    ExcelConstants.IS_WORK_RATIO_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUM_ORIGINAL_ESTIMATE_HEADER:
                    ExcelConstants.IS_SUM_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUM_PROGRESS_HEADER:
                    ExcelConstants.IS_SUM_PROGRESS_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUM_REMAINING_ESTIMATE_HEADER:
                    ExcelConstants.IS_SUM_REMAINING_ESTIMATE_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SUM_TIME_SPENT_HEADER:
                    ExcelConstants.IS_SUM_TIME_SPENT_HEADER_AVAILABLE = false;
                    break;

                case ExcelConstants.SECURITY_LEVEL_HEADER:
                    ExcelConstants.IS_SECURITY_LEVEL_HEADER_AVAILABLE = false;
                    break;


                // Unknown names, wrongly cased names, and Time Tracking, which has no flag, land
                // here and are ignored without error.
                default:
                    break;
            }
        }



        /// <summary>
        /// Mirror of SetHeaderUnavailable that sets the matching flag to true, with the same
        /// translation step and the same silent no-op for names without a flag. Calling both for
        /// one header leaves the value from whichever ran last.
        /// </summary>
        public static void SetHeaderAvailable(string headerName)
        {
            // Translation uses only the user-locale map. JIRA-locale text that differs from the
            // user text is not translated here, and matches only if it is already canonical.
            var _headerName = LocaleUserFields.ContainsKey(headerName) ? LocaleUserFields[headerName] : headerName;
            switch (_headerName)
            {
                case ExcelConstants.KEY_HEADER:
                    ExcelConstants.IS_KEY_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.ISSUE_TYPE_HEADER:
                    ExcelConstants.IS_ISSUE_TYPE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.STATUS_HEADER:
                    ExcelConstants.IS_STATUS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.PRIORITY_HEADER:
                    ExcelConstants.IS_PRIORITY_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.RESOLUTION_HEADER:
                    ExcelConstants.IS_RESOLUTION_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.COMPONENTS_HEADER:
                    ExcelConstants.IS_COMPONENTS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.FIX_VERSIONS_HEADER:
                    ExcelConstants.IS_FIX_VERSIONS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.AFFECTS_VERSIONS_HEADER:
                    ExcelConstants.IS_AFFECTS_VERSIONS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUMMARY_HEADER:
                    ExcelConstants.IS_SUMMARY_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.DESCRIPTION_HEADER:
                    ExcelConstants.IS_DESCRIPTION_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.PROJECT_HEADER:
                    ExcelConstants.IS_PROJECT_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.ASSIGNEE_HEADER:
                    ExcelConstants.IS_ASSIGNEE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.REPORTER_HEADER:
                    ExcelConstants.IS_REPORTER_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.CREATED_HEADER:
                    ExcelConstants.IS_CREATED_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.UPDATED_HEADER:
                    ExcelConstants.IS_UPDATED_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.DUE_DATE_HEADER:
                    ExcelConstants.IS_DUE_DATE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.ENVIRONMENT_HEADER:
                    ExcelConstants.IS_ENVIRONMENT_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.ORIGINAL_ESTIMATE_HEADER:
                    ExcelConstants.IS_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.LABELS_HEADER:
                    ExcelConstants.IS_LABELS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.IMAGES_HEADER:
                    ExcelConstants.IS_IMAGES_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.ISSUE_LINKS_HEADER:
                    ExcelConstants.IS_ISSUE_LINKS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.PROGRESS_HEADER:
                    ExcelConstants.IS_PROGRESS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.REMAINING_ESTIMATE_HEADER:
                    ExcelConstants.IS_REMANING_ESTIMATE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.RESOLVED_HEADER:
                    ExcelConstants.IS_RESOLVED_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUB_TASKS_HEADER:
                    ExcelConstants.IS_SUB_TASKS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.TIME_SPENT_HEADER:
                    ExcelConstants.IS_TIME_SPENT_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.VOTES_HEADER:
                    ExcelConstants.IS_VOTES_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.WORK_RATIO_HEADER:
                    ExcelConstants.IS_WORK_RATIO_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUM_ORIGINAL_ESTIMATE_HEADER:
                    ExcelConstants.IS_SUM_ORIGINAL_ESTIMATE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUM_PROGRESS_HEADER:
                    ExcelConstants.IS_SUM_PROGRESS_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUM_REMAINING_ESTIMATE_HEADER:
                    ExcelConstants.IS_SUM_REMAINING_ESTIMATE_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SUM_TIME_SPENT_HEADER:
                    ExcelConstants.IS_SUM_TIME_SPENT_HEADER_AVAILABLE = true;
                    break;

                case ExcelConstants.SECURITY_LEVEL_HEADER:
                    ExcelConstants.IS_SECURITY_LEVEL_HEADER_AVAILABLE = true;
                    break;


                default:
                    break;
            }
        }

        /// <summary>
        /// Reports whether a header is present. For the 33 flagged headers the answer is the stored
        /// flag, so it reflects only earlier calls to the two setters, not the sheet itself. For
        /// any other name the answer comes from the header list of
        /// InstanceManager.Instance.ExcelPopulator.
        /// </summary>
        public static bool IsHeaderAvailable(string headerName)
        {
            // Reads the field directly where the setters use the property; both reach the same
            // current dictionary.
            var _headerName = localeUserFields.ContainsKey(headerName) ? LocaleUserFields[headerName] : headerName;
            switch (_headerName)
            {

                case ExcelConstants.KEY_HEADER:
                    return ExcelConstants.IS_KEY_HEADER_AVAILABLE;


                case ExcelConstants.ISSUE_TYPE_HEADER:
                    return ExcelConstants.IS_ISSUE_TYPE_HEADER_AVAILABLE;


                case ExcelConstants.STATUS_HEADER:
                    return ExcelConstants.IS_STATUS_HEADER_AVAILABLE;


                case ExcelConstants.PRIORITY_HEADER:
                    return ExcelConstants.IS_PRIORITY_HEADER_AVAILABLE;


                case ExcelConstants.RESOLUTION_HEADER:
                    return ExcelConstants.IS_RESOLUTION_HEADER_AVAILABLE;


                case ExcelConstants.COMPONENTS_HEADER:
                    return ExcelConstants.IS_COMPONENTS_HEADER_AVAILABLE;


                case ExcelConstants.FIX_VERSIONS_HEADER:
                    return ExcelConstants.IS_FIX_VERSIONS_HEADER_AVAILABLE;


                case ExcelConstants.AFFECTS_VERSIONS_HEADER:
                    return ExcelConstants.IS_AFFECTS_VERSIONS_HEADER_AVAILABLE;


                case ExcelConstants.SUMMARY_HEADER:
                    return ExcelConstants.IS_SUMMARY_HEADER_AVAILABLE;


                case ExcelConstants.DESCRIPTION_HEADER:
                    return ExcelConstants.IS_DESCRIPTION_HEADER_AVAILABLE;


                case ExcelConstants.PROJECT_HEADER:
                    return ExcelConstants.IS_PROJECT_HEADER_AVAILABLE;


                case ExcelConstants.ASSIGNEE_HEADER:
                    return ExcelConstants.IS_ASSIGNEE_HEADER_AVAILABLE;


                case ExcelConstants.REPORTER_HEADER:
                    return ExcelConstants.IS_REPORTER_HEADER_AVAILABLE;


                case ExcelConstants.CREATED_HEADER:
                    return ExcelConstants.IS_CREATED_HEADER_AVAILABLE;


                case ExcelConstants.UPDATED_HEADER:
                    return ExcelConstants.IS_UPDATED_HEADER_AVAILABLE;


                case ExcelConstants.DUE_DATE_HEADER:
                    return ExcelConstants.IS_DUE_DATE_HEADER_AVAILABLE;


                case ExcelConstants.ENVIRONMENT_HEADER:
                    return ExcelConstants.IS_ENVIRONMENT_HEADER_AVAILABLE;


                case ExcelConstants.ORIGINAL_ESTIMATE_HEADER:
                    return ExcelConstants.IS_ORIGINAL_ESTIMATE_HEADER_AVAILABLE;


                case ExcelConstants.LABELS_HEADER:
                    return ExcelConstants.IS_LABELS_HEADER_AVAILABLE;


                case ExcelConstants.IMAGES_HEADER:
                    return ExcelConstants.IS_IMAGES_HEADER_AVAILABLE;


                case ExcelConstants.ISSUE_LINKS_HEADER:
                    return ExcelConstants.IS_ISSUE_LINKS_HEADER_AVAILABLE;


                case ExcelConstants.PROGRESS_HEADER:
                    return ExcelConstants.IS_PROGRESS_HEADER_AVAILABLE;


                case ExcelConstants.REMAINING_ESTIMATE_HEADER:
                    return ExcelConstants.IS_REMANING_ESTIMATE_HEADER_AVAILABLE;


                case ExcelConstants.RESOLVED_HEADER:
                    return ExcelConstants.IS_RESOLVED_HEADER_AVAILABLE;


                case ExcelConstants.SUB_TASKS_HEADER:
                    return ExcelConstants.IS_SUB_TASKS_HEADER_AVAILABLE;


                case ExcelConstants.TIME_SPENT_HEADER:
                    return ExcelConstants.IS_TIME_SPENT_HEADER_AVAILABLE;


                case ExcelConstants.VOTES_HEADER:
                    return ExcelConstants.IS_VOTES_HEADER_AVAILABLE;


                case ExcelConstants.WORK_RATIO_HEADER:
                    return ExcelConstants.IS_WORK_RATIO_HEADER_AVAILABLE;


                case ExcelConstants.SUM_ORIGINAL_ESTIMATE_HEADER:
                    return ExcelConstants.IS_SUM_ORIGINAL_ESTIMATE_HEADER_AVAILABLE;


                case ExcelConstants.SUM_PROGRESS_HEADER:
                    return ExcelConstants.IS_SUM_PROGRESS_HEADER_AVAILABLE;


                case ExcelConstants.SUM_REMAINING_ESTIMATE_HEADER:
                    return ExcelConstants.IS_SUM_REMAINING_ESTIMATE_HEADER_AVAILABLE;


                case ExcelConstants.SUM_TIME_SPENT_HEADER:
                    return ExcelConstants.IS_SUM_TIME_SPENT_HEADER_AVAILABLE;

                case ExcelConstants.SECURITY_LEVEL_HEADER:
                    return ExcelConstants.IS_SECURITY_LEVEL_HEADER_AVAILABLE;


                // The fallback passes the original headerName, not the translated one, to
                // GetAllHeaders().Contains, so a localized title is looked up exactly as typed.
                // Time Tracking also takes this path, so its answer comes from the header list
                // rather than a flag. The call needs the populator to exist.
                default:
                    return InstanceManager.Instance.ExcelPopulator.GetAllHeaders().Contains(headerName);
                    
            }
        }

      

    }
}
