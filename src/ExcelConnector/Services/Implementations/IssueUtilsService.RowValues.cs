/*
 * Reads and writes issue values in the active worksheet, row by row, with columns found by their
 * header names and rows found by issue key, active cell or selection. The refresh and insert
 * methods share one sequence: download the issues, update the edit metadata and transitions,
 * refresh the column locations, write each issue, then autofit the visible columns once. Other
 * helpers check log-work field pairs, colour failed cells and collect subtasks by their parent
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Constants;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        /// <summary>
        /// A cell counts as edited only when its fill ColorIndex equals exactly 40.
        /// </summary>
        private bool IsCellEdited(int rowIndex, int columnIndex)
        {
            return activeSheetService.Sheet.Cells[rowIndex, columnIndex].Interior.ColorIndex == 40;
        }

        private bool ContainsAnyOfLogWorkFields(Dictionary<string, string> fieldValues)
        {
            return fieldValues.ContainsKey("timeestimate") || fieldValues.ContainsKey("timeoriginalestimate");
        }

        /// <summary>
        /// Returns true only when exactly one of the two estimate keys is present, and the out
        /// parameter then names the absent key. When both or neither are present it returns false
        /// with an empty string.
        /// </summary>
        private bool ContainsOneOfLogWorkFields(Dictionary<string, string> fields, out string missingFieldKey)
        {
            if (fields.ContainsKey("timeestimate") && !fields.ContainsKey("timeoriginalestimate"))
            {
                missingFieldKey = "timeoriginalestimate";
                return true;
            } else if (!fields.ContainsKey("timeestimate") && fields.ContainsKey("timeoriginalestimate"))
            {
                missingFieldKey = "timeestimate";
                return true;
            } 

            missingFieldKey = string.Empty;
            return false;
        }

        private void ColorFailedFieldsForIssue(int row, IssueToSend failedIssue)
        {
            // Each failed field's key is used as a column header, so each failed value is coloured
            // in its own column on the given row.
            failedIssue.GetFailedFields().ForEach(field => activeSheetService.Sheet.Cells[row, locationService.GetIndexOfColumnByHeader(field.Key)].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR);
        }

        public void RefreshSelectedIssues(List<string> issueKeys)
        {
            // Downloading comes first, because the metadata update and the inserts both work on
            // the downloaded list.
            var downloadedIssues = GetIssuesFromJira(issueKeys, false);
            metaService.UpdateEditMetaAndTransitions(downloadedIssues);
            locationService.RefreshAndGetColumnLocations();
            downloadedIssues.ForEach(issue =>
            {
                InsertNewIssueOrOverrideOld(issue);
            });
            // Autofitting runs once, after all rows are written, rather than once per issue.
            columnService.AutoFitVisibleColumns();
        }

        public void InsertNewIssuesToSheet(List<IssueToSend> createdIssues)
        {
            var downloadedIssues = GetIssuesFromJira(createdIssues.Select(issue => issue.key).ToList(), false);
            metaService.UpdateEditMetaAndTransitions(downloadedIssues);
            locationService.RefreshAndGetColumnLocations();
            downloadedIssues.ForEach(issue =>
            {
                // FirstOrDefault yields 0 when no created issue has this key, for example when the
                // server returns a key that was not sent.
                var targetRowId = createdIssues
                    .Where(createdIssue => createdIssue.key == issue.Key)
                    .Select(createdIssue => createdIssue.GetRowIndex())
                    .FirstOrDefault();

                // A missing row (0) becomes -1 before the call, so InsertIssueToSheet never
                // receives row 0.
                targetRowId = targetRowId == 0 ? -1 : targetRowId;

                InsertIssueToSheet(issue, targetRowId);
            });
            columnService.AutoFitVisibleColumns();
        }

        public string GetSelectedIssueKey()
        {
            int row = Globals.ThisAddIn.Application.ActiveCell.Row;
            var index = locationService.GetIndexOfColumnByHeader("issueKey");
            // The value is returned as read from the cell at the active cell's row, with no string
            // conversion, unlike the summary getter below.
            return Globals.ThisAddIn.Application.Cells[row, index].Value;
        }

        public string GetSelectedIssueSummary()
        {
            int row = Globals.ThisAddIn.Application.ActiveCell.Row;
            var index = locationService.GetIndexOfColumnByHeader("summary");
            return Globals.ThisAddIn.Application.Cells[row, index].Value?.ToString();
        }

        public void SetColumnValueForIssue(string issueKey, string data, string fieldName)
        {
            var index = locationService.GetIndexOfColumnByHeader(fieldName);
            // Both the column and the row are looked up on every call; the row comes from the
            // issue key.
            activeSheetService.Sheet.Cells[locationService.GetRowNumberByIssueKey(issueKey), index].Value = data;
        }

        public string GetColumValueFromIssue(string issueKey, string fieldName)
        {
            var index = locationService.GetIndexOfColumnByHeader(fieldName);
            // An index of zero or less means no column has this header, so an empty string is
            // returned instead of reading a cell.
            if (index > 0)
            {
                return activeSheetService.Sheet.Cells[locationService.GetRowNumberByIssueKey(issueKey), index].Value?.ToString();
            }
            return string.Empty;
        }

        public List<string> GetSubtasksFromSheet(string parentKey)
        {
            var result = new List<string>();
            var parentIndex = locationService.GetIndexOfColumnByHeader("parent");
            var issueKeyIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            // The first empty row and the last column are both found from row 3, and the scan
            // starts at row 5, column 1.
            int lastEmptyRow = locationService.GetFirstEmptyRow(3);

            var start = activeSheetService.Sheet.Cells[5, 1];
            var end = activeSheetService.Sheet.Cells[lastEmptyRow, locationService.FindLastColumn(3)];

            var rows = activeSheetService.Sheet.Range[start, end];

            foreach (Microsoft.Office.Interop.Excel.Range row in rows.Rows)
            {
                // parentKey is the receiver, so a cell with no value compares as an empty string
                // rather than null.
                if(parentKey.Equals(GetContentFromRow(row, parentIndex)))
                {
                    result.Add(GetContentFromRow(row, issueKeyIndex));
                }
            }

            return result;
        }

        private string GetContentFromRow(Microsoft.Office.Interop.Excel.Range row, int index)
        {
            Array values = excelApiFacade.getRowsValueFromRange(row);
            // The row's value array is 1-based in both dimensions, so (1, index) is the cell in
            // the given column; null becomes an empty string.
            return values.GetValue(1, index) != null ? (string)values.GetValue(1, index) : "";
        }

        public void SetColumnValueForSelectedRow(string data, string fieldName)
        {
            var selection = activeSheetService.Sheet.Application.Selection as Microsoft.Office.Interop.Excel.Range;
            // Only the first row of the current selection is used, even when the selection spans
            // several rows.
            activeSheetService.Sheet.Cells[selection.Row, locationService.GetIndexOfColumnByHeader(fieldName)].Value = data;
        }

        public string GetColumValueFromSelectedRow(string fieldName)
        {
            var selection = activeSheetService.Sheet.Application.Selection as Microsoft.Office.Interop.Excel.Range;
            var value = activeSheetService.Sheet.Cells[selection.Row, locationService.GetIndexOfColumnByHeader(fieldName)].Value;
            return value?.ToString();
        }
    }
}
