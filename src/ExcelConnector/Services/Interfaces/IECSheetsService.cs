/*
 * Declares adding the helper sheets when absent and fetching one by SheetType.
 */
using ExcelConnector.Constants;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Interfaces
{
    public interface IECSheetsService
    {
        void AddECSheetsWhenNotExists();
        Worksheet GetECSheet(SheetType sheetType);
    }
}
