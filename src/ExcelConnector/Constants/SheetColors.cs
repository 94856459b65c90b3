/*
 * Names numeric color codes for cell and row states such as changed, disabled, new, required or
 * incorrect.
 */
namespace ExcelConnector.Constants
{
    public enum SheetColors
    {
        INCORRECT_VALUE_COLOR = 3,
        DISABLED_CELL_COLOR = 15,
        ROW_CHANGED_COLOR = 36,
        CELL_CHANGED_COLOR = 40,
        WHITE_COLOR = 2,
        EMPTY_COLOR = -4142,
        NEW_ISSUE_COLOR = 35,
        REQUIRED_ISSUE_COLOR = 50
    }
}
