/*
 * Declares sheet column operations. These cover reading header names from a given header row, and
 * hiding, moving and auto-fitting columns. They also cover inserting columns for fetched issues
 * and storing per-column visibility as a name-to-bool map.
 */
using ExcelConnector.Models.Issues;
using ExcelConnector.REST.Models;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IColumnService
    {
        void AutoFitVisibleColumns();

        string[] GetColumnNamesFromJiraSheet(int headerRowIndex);

        List<Column> GetColumnsData();

        string[] GetHiddenColumns();

        Dictionary<string, bool> GetOrInitColumnVisibilitySettings();

        Dictionary<string, bool> GetVisibilitySettings();

        void HideColumns(string[] columns);

        void InsertColumnsToSheet(List<Issue> issues, HashSet<string> projectsInIssues, bool oldColumns);

        void MoveColumn(bool moveRight);

        void SaveNewVisibilitySettings(Dictionary<string, bool> visibilitySettings);

        void SetVisibilityFromSettings();

        /// <summary>
        /// Four visibility toggles pick a column by index, key or header; the one-argument key form
        /// takes no target state.
        /// </summary>
        void ToggleColumnVisibility(int columnIndex, bool isVisible);

        void ToggleColumnVisibility(string key);

        void ToggleColumnVisibility(string header, bool isVisible);

        void ToggleColumnVisibilityByKey(string key, bool isVisible);
    }
}
