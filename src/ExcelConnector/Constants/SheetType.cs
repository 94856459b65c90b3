/*
 * Selects which helper sheet IECSheetsService.GetECSheet returns, with fixed numeric values.
 */
namespace ExcelConnector.Constants
{
    public enum SheetType
    {
        DropdownMetaData = 0,
        UserFieldMetaData = 1,
        ReporterFieldMetaData = 2
    }
}
