/*
 * Declares position lookups on the sheet: column index by header, last column, first empty row,
 * and row of an issue key. It also declares saving and applying column order settings as a
 * name-to-index map.
 */
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface ILocationService
    {
        Dictionary<string, int> ColumnLocationsFromSettings { get; }

        void ClearColumns();

        /// <summary>
        /// Both headerRow parameters are 3 when a caller omits them.
        /// </summary>
        int FindLastColumn(int headerRow = 3);

        int GetFirstEmptyRow(int headerRow = 3);

        int GetIndexOfColumnByHeader(string columnHeader);

        int GetLastRowNumber();

        int GetRowNumberByIssueKey(string issueKey);

        Dictionary<string, int> RefreshAndGetColumnLocations();

        Dictionary<string, int> GetOrInitColumnOrderSettings();

        Dictionary<string, int> GetOrderSettings();

        void SetOrderFromSettings();

        void SaveNewOrderSettings(Dictionary<string, int> orderSettings);

        Dictionary<string, string> SetColumnsOrder(Dictionary<string, string> actualColumns);

        void RememberColumnNumbersFromSheet();
    }
}
