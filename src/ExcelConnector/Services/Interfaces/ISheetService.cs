/*
 * Declares whole-sheet queries and actions: generating from a URL, clearing, reading issue keys
 * and project names, and counting issues by SheetColors value. It also declares checking whether
 * the sheet was generated, changed, edited or is empty, and focusing a cell.
 */
using ExcelConnector.Constants;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Interfaces
{
    public interface ISheetService
    {
        void ClearSheet();

        void GenerateSheet(string url);

        int GetAmountOfIssuesOnSheet(SheetColors color);

        string[] GetIssueKeysFromJiraGeneratedSheet();

        /// <summary>
        /// This overload reads keys only from the given Range.
        /// </summary>
        string[] GetIssueKeysFromJiraGeneratedSheet(Range range);

        string[] GetIssueKeysFromSheet();

        System.Collections.Generic.HashSet<string> GetProjectNamesFromSheet();

        string GetURLFromActiveSheet();

        string GetURLFromSheet(Worksheet worksheet);

        bool HasColumns();

        bool IsGeneratedByEC();

        bool IsSheetChanged();

        bool IsSheetCurrentlyEdited();

        bool IsSheetEmpty();

        void RemoveShapes();

        void SetFocusToCell(int rowIndex, int columnIndex);
    }
}
