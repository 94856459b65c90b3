/*
 * Gathers shared string constants in two groups, field keys and custom field type names; each is a
 * public const, so its value is copied into calling code when compiled and any change needs those
 * callers rebuilt.
 */
namespace Excel2JIRA.Constants
{
    /// <summary>
    /// With no access modifier the class is internal, so these constants are visible only inside
    /// this assembly.
    /// </summary>
    class JiraConstants
    {
        public const string ISSUE_TYPE_ID = "issuetype";
        public const string PRIORITY_ID = "priority";
        public const string RESOLUTION_ID = "resolution";
        public const string COMPONENTS_ID = "components";
        public const string FIX_VERSIONS_ID = "fixVersions";
        /// <summary>
        /// The key for affects versions is "versions", which differs from the constant's name, so
        /// lookups must use this exact string.
        /// </summary>
        public const string AFFECTS_VERSIONS_ID = "versions";
        public const string SUMMARY_ID = "summary";
        public const string DESCRIPTION_ID = "description";
        public const string ASSIGNEE_ID = "assignee";
        public const string REPORTER_ID = "reporter";
        public const string DUE_DATE_ID = "duedate";
        public const string ENVIRONMENT_ID = "environment";
        public const string LABELS_ID = "labels";
        public const string TIME_TRACKING_ID = "timetracking";
        public const string WORKLOG_ID = "worklog";
        /// <summary>
        /// The security level key is the short string "level".
        /// </summary>
        public const string SECURITY_LEVEL_ID = "level";

        // Custom field types

        public const string SelectCFType = "SelectCFType";
        /// <summary>
        /// Each type-name constant here holds a string equal to its own identifier, and == compares
        /// these exactly and case-sensitively.
        /// </summary>
        public const string MultiUserCFType = "MultiUserCFType";
        public const string DateCFType = "DateCFType";
        public const string MultiSelectCFType = "MultiSelectCFType";

        public const string RenderableTextCFType = "RenderableTextCFType";
        public const string DateTimeCFType = "DateTimeCFType";
        public const string TextAreaCFType = "TextAreaCFType";
        public const string UserCFType = "UserCFType";
        public const string NumberCFType = "NumberCFType";
    }
}
