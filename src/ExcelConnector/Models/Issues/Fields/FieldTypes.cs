/*
 * String identifiers that FieldsBuilder compares against a field's schema type when it picks a
 * factory; several of them also serve as dictionary keys for the row of outgoing fields and for
 * the payload it builds. Matching is exact and case-sensitive, so values with mixed casing, such
 * as issueKey, remainingEstimate and Sub-task, must keep that casing.
 */
namespace ExcelConnector.Models.Issues.Fields
{
	public class FieldTypes
	{
		public const string ANY = "any";
		public const string ARRAY = "array";
		public const string ATTACHMENT = "attachment";
        public const string CALCULATED_TEXT_FIELD = "calculated-text-field";
        public const string CASCADING_SELECT = "cascadingselect";
        public const string COMMENT = "comment";
		public const string COMMENTS_PAGE = "comments-page";
		public const string COMPONENT = "component";
		public const string DATETIME = "datetime";
		public const string DATE = "date";
		public const string GROUP = "group";
		public const string GH_SPRINT = "gh-sprint";
		public const string GH_EPIC_LINK = "gh-epic-link";
		public const string GH_EPIC_LABEL = "gh-epic-label";
		public const string GH_EPIC_COLOR = "gh-epic-color";
		public const string HIDDENJOBSWITCH = "hiddenjobswitch";
		public const string ID = "id";
		/// <summary>
		/// Key read from the outgoing row; a value of "%" there marks a new issue, so create
		/// metadata is used instead of edit metadata.
		/// </summary>
		public const string ISSUE_KEY = "issueKey";
		/// <summary>
		/// Used both as a schema type case and as the row key that holds the issue type name sent
		/// to the meta service.
		/// </summary>
		public const string ISSUE_TYPE = "issuetype";
		public const string ISSUE_LINK = "issuelink";
		public const string ISSUE_LINKS = "issuelinks";
        public const string JOBCHECKBOX = "jobcheckbox";
        public const string LABELS = "labels";
        public const string MULTI_SELECT = "multiselect";
		public const string MULTI_VERSION = "multiversion";
		public const string MULTI_CHECKBOXES = "multicheckboxes";
		public const string MULTI_LEVEL_CASCADING_SELECT = "multi-level-cascading-select";
		public const string NUMBER = "number";
        public const string OPTION = "option";
		public const string OPTION_WITH_CHILD = "option-with-child";
		/// <summary>
		/// On the outgoing path, a parent column that has no metadata gets a string-typed meta so
		/// it is still sent; the incoming path checks the literal "parent" instead.
		/// </summary>
		public const string PARENT = "parent";
        public const string PRIORITY = "priority";
        /// <summary>
        /// Like ISSUE_TYPE, this is also the row key that holds the project name passed to the meta
        /// lookups and to every factory.
        /// </summary>
        public const string PROJECT = "project";
		public const string RESOLUTION = "resolution";
		public const string RADIOBUTTONS = "radiobuttons";
		/// <summary>
		/// Key inside the nested time tracking dictionary, not a schema type.
		/// </summary>
		public const string REMAINING_ESTIMATE = "remainingEstimate";
		public const string READ_ONLY = "readonlyfield";
		public const string REPORTER = "reporter";
		public const string ASSIGNEE = "assignee";
		public const string STRING = "string";
		public const string STATUS = "status";
		public const string SELECT = "select";
		public const string SECURITY_LEVEL = "securitylevel";
		public const string SUBTASK = "Sub-task";
		/// <summary>
		/// Row key diverted into time tracking; IsTimeEstimate compares against its own literal, so
		/// changing this constant alone does not change that check.
		/// </summary>
		public const string TIME_ESTIMATE = "timeestimate";
		public const string TIME_ORIGINAL_ESTIMATE = "timeoriginalestimate";
		public const string TIME_SPENT = "timespent";
		/// <summary>
		/// The meta must contain this key for estimates to be sent at all; it is also the payload
		/// key that holds the nested estimates.
		/// </summary>
		public const string TIME_TRACKING = "timetracking";
		public const string ORIGINAL_ESTIMATE = "originalEstimate";
		public const string TEXTAREA = "textarea";
		public const string TEXTFIELD = "textfield";
		public const string NFEED_USER = "com.valiantys.jira.plugins.sqlfeed.customfield.type";
		public const string NFEED_STANDARD = "nfeed-standard-customfield-type";
		public const string NFEED_LIVE_TEXT = "nfeed-unplugged-customfield-type";
		public const string USER = "user";
		public const string URL = "url";
		public const string VALUE = "value";
		public const string VERSION = "version";
		public const string PARENT_LINK = "jpo-custom-field-parent";
	}
}
