/*
 * Reads and writes issue data in the sheet by pairing a row (the active cell's, the selection's,
 * or one found by issue key) with a column found by its header name. Refreshing fetches the given
 * keys through the ribbon's Jira connector, updates edit metadata, then writes each issue. The
 * issue-key cell's fill color decides counting and which rows are sent.
 */
using Microsoft.Office.Interop.Excel;
using ExcelConnector.Jira;
using System;
using System.Collections.Generic;
using System.Security;
using ExcelConnector.REST.Models;
using ExcelConnector.Constants;
using Excel = Microsoft.Office.Interop.Excel;


namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public void refreshSelectedIssues(List<string> issueKeys)
        {
            var metaFileIO = globals.MetaFileIO;
            var connector = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector;
            var issues = connector.getIssues(issueKeys);
            metaFileIO.updateEditMeta(issues);

            foreach (var issue in issues)
            {
                insertNewIssueOrOverrideOld(issue);
            }
            // Autofit runs once, after every issue has been written.
            autoFitVisibleColumns();
        }

        public string getSelectedIssueKey()
        {
            // The active cell's row is used, so with a multi-row selection only that row's key is
            // returned.
            int row = Globals.ThisAddIn.Application.ActiveCell.Row;
            int columnIndex = GetIndexOfColumnByHeader("issueKey");
            string key = Globals.ThisAddIn.Application.Cells[row, columnIndex].Value;
            return key;
        }

        public string getSelectedIssueSummary()
        {
            int row = Globals.ThisAddIn.Application.ActiveCell.Row;
            int columnIndex = GetIndexOfColumnByHeader("summary");
            string summary = Globals.ThisAddIn.Application.Cells[row, columnIndex].Value;
            return summary;
        }

        public int getAmountOfIssues(Constants.SheetColors color)
        {
            int column = GetIndexOfColumnByHeader("issueKey");
            // Counting covers rows 4 up to the row getFirstEmptyRow(4) returns, exclusive; a
            // return of 10 checks rows 4 to 9.
            int firstEmptyRow = getFirstEmptyRow(4);
            int amount = 0;
            for (int row = 4; row < firstEmptyRow; row++)
            {
                if (Sheet.Cells[row, column].Interior.ColorIndex == (int)color)
                {
                    amount++;
                }
            }
            return amount;
        }

        public void SetColumnValueForIssue(string issueKey, string data, string fieldName)
        {
            // Both the issue key's row and the header's column must already exist in the sheet.
            Sheet.Cells[getRowNumberByIssueKey(issueKey), GetIndexOfColumnByHeader(fieldName)].Value = data;
        }

        public string GetColumValueFromIssue(string issueKey, string fieldName)
        {
            return Sheet.Cells[getRowNumberByIssueKey(issueKey), GetIndexOfColumnByHeader(fieldName)].Value;
        }

        public void SetColumnValueForSelectedRow(string data, string fieldName)
        {
            // Selection.Row is the selection's first row, so only that row is written.
            Excel.Range currSelection = Sheet.Application.Selection;
            Sheet.Cells[currSelection.Row, GetIndexOfColumnByHeader(fieldName)].Value = data;
        }

        public string GetColumValueFromSelectedRow(string fieldName)
        {
            Excel.Range currSelection = Sheet.Application.Selection;
            return Sheet.Cells[currSelection.Row, GetIndexOfColumnByHeader(fieldName)].Value;
        }

        public IssueToSend[] getIssueToSend(string issueKey)
        {
            Excel.Range currSelection = Sheet.Application.Selection;
            int columnIndex = GetIndexOfColumnByHeader("issueKey");

            int[] row;

            // Only color index 36 or 35 on the issue-key cell qualifies; any other color gives
            // null, which callers must handle.
            if (Sheet.Cells[currSelection.Row, columnIndex].Interior.ColorIndex == 36
                || Sheet.Cells[currSelection.Row, columnIndex].Interior.ColorIndex == 35)
            {
                row = new int[] { currSelection.Row };
                return getIssuesFromSheet(row);
            }

            return null;
        }
    }
}
