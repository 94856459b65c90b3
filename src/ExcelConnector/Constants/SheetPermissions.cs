/*
 * Names two permission keys and joins them for use as one query parameter.
 */
namespace ExcelConnector.Constants
{
    public class SheetPermissions
    {
        public const string ASSIGN_ISSUE = "ASSIGN_ISSUES";
        public const string MODIFY_REPORTER = "MODIFY_REPORTER";

        public static string GetAllSheetPermissionsAsQueryParam()
        {
            // Yields "ASSIGN_ISSUES,MODIFY_REPORTER", comma-separated with no spaces.
            return ASSIGN_ISSUE + "," + MODIFY_REPORTER;
        }
    }
}
