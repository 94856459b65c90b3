/*
 * Fixes sheet row numbers and marker strings; the header keys row (3) sits above the header row
 * (4).
 */
namespace ExcelConnector.Constants
{
    public class SheetConstants
    {
        public const int SHEET_TITLE_ROW = 1;
        public const int SHEET_LINK_ROW = 2;
        public const int SHEET_HEADER_ROW = 4;
        public const int SHEET_HEADER_KEYS_ROW = 3;
        /// <summary>
        /// Issues start on the row after the header row, so row 5.
        /// </summary>
        public const int FIRST_ISSUE_ROW = SHEET_HEADER_ROW + 1;
        public const string NEW_ISSUE_KEY_MARKER = "%";
        public const string TEXT_FORMAT_NUMBER = "@";
        public const string FAILED_ISSUE_MAPPING = "_EC_FAILED_ISSUE_MAPPING_";
    }
}
