/*
 * Declares tracking of SheetState for each worksheet, grouped by workbook in WorkbookList. It
 * covers state checks for the current sheet or any cached sheet, refreshing the cache and removing
 * sheets from it, and updating ribbon login state for a worksheet.
 */
using ExcelConnector.Constants;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IWorkbookService
    {
        Workbook Workbook { get; set; }
        Dictionary<Workbook, Dictionary<Worksheet, SheetState>> WorkbookList { get; set; }

        bool IsCurrentWorksheetInState(SheetState state);

        bool IsSheetInStateInCache(SheetState state);

        bool IsAnySheetOnline();

        Worksheet GetAnyOnlineSheet();

        void RefreshCurrentWorkbooks();

        void DeleteWorkSheetFromCache(Worksheet worksheet);

        void SetCurrentSheetState(SheetState state);

        void WorkbookActivated(Workbook workbook);

        void RefreshJiraRibbonLoginState(Worksheet activeWorksheet);
    }
}
