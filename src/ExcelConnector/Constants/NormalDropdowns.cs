/*
 * Groups several sets of shared constants: dropdown field ids, formula prefix characters, board
 * type strings, REST path prefixes and a custom marker string. The lists are wrapped in
 * ReadOnlyCollection, so callers cannot add to or remove from the shared arrays.
 */
using System.Collections.ObjectModel;

namespace ExcelConnector.Constants
{
    public class NormalDropdowns
    {
        public static readonly ReadOnlyCollection<string> NORMAL_DROPDOWNS = new ReadOnlyCollection<string>(
            new[] { "priority", "fixVersions", "versions", "components" ,"security" });
    }

    public class ExcelFormulaSings
    {
        /// <summary>
        /// Leading characters that Excel reads as the start of a formula.
        /// </summary>
        public static readonly ReadOnlyCollection<string> EXCEL_FORMULA_SIGNS = new ReadOnlyCollection<string>(
            new[] { "=", "-", "+" });
    }

    public class BoardTypes
    {
        public const string SCRUM = "scrum";
        public const string KANBAN = "kanban";
    }

    public class RestApiUrl
    {
        /// <summary>
        /// Each path starts with a slash; the login code strips one trailing slash from the base
        /// URL.
        /// </summary>
        public const string JIRA_REST_API = "/rest/api/2/";
        public const string JIRA_REST_API_3 = "/rest/api/3/";
        public const string EC_REST_API = "/rest/excelConnector/1.0/";
        public const string AGILE_REST_API = "/rest/agile/1.0/";
        public const string GREENHOPPER_API = "/rest/greenhopper/1.0/";
        public const string JIRA_FILTERS_API = "/rest/gadget/1.0/pickers/filters";
    }

    public class CustomMarkers
    {
        public const string REMOVE_SPRINT = "REMOVE_SPRINT";
    }
}
