/*
 * Works on the worksheet block from row 5 down to the row before the first empty row that
 * getFirstEmptyRow(4) finds, and treats rows with a non-blank "parent" cell as subtasks.
 * isSubtasksHidden and setSubTasksHidden scan that block to test or set the hidden state of
 * subtask rows. sort reorders the block by the selected column and deletes its validation. It then
 * fetches the issues for the keys now in the sheet and passes each to moveDropdowns to put
 * dropdowns back on its row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.CreateMeta;
using ExcelConnector.REST;
using ExcelConnector.REST.Models;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public bool isSubtasksHidden()
        {
            int parentColumn = GetIndexOfColumnByHeader("parent");

            int last = getFirstEmptyRow(4);
            for (int rowNum = 5; rowNum < last; rowNum++)
            {
                // Returns on the first hidden subtask found. With no subtask rows, or no rows at
                // all (last at most 5), the result is false.
                if (!String.IsNullOrWhiteSpace(Sheet.Cells[rowNum, parentColumn].Value))
                {
                    if (Sheet.Rows[rowNum].EntireRow.Hidden)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void setSubTasksHidden(bool hidden)
        {
            int parentColumn = GetIndexOfColumnByHeader("parent");

            int last = getFirstEmptyRow(4);
            for (int rowNum = 5; rowNum < last; rowNum++)
            {
                if (!String.IsNullOrWhiteSpace(Sheet.Cells[rowNum, parentColumn].Value))
                {
                    // Rows without a parent value keep their current hidden state.
                    Sheet.Rows[rowNum].EntireRow.Hidden = hidden;
                }
            }
        }

        private void moveDropdowns(Issue issue)
        {
            MetaFileIO metaIO = globals.MetaFileIO;
            int rowNum = getRowNumberByIssueKey(issue.Key);
            // A key that is not in the sheet yields -1, and that issue gets no dropdowns.
            if (rowNum != -1)
            {
                int keyCol = GetIndexOfColumnByHeader("issueKey");
                List<string> dropIds = new List<string>();
                dropIds.Add("priority");
                dropIds.Add("fixVersions");
                dropIds.Add("versions");
                dropIds.Add("issuetype");

                List<int> columns = new List<int>();
                foreach (string id in dropIds)
                {
                    columns.Add(GetIndexOfColumnByHeader(id));
                }

                foreach (KeyValuePair<string, Field> pair in issue.Fields)
                {
                    int columnIndex = GetIndexOfColumnByHeader(pair.Key);
                    // Only issuetype gets the project content and its current value; every other
                    // field is given empty strings. This requires issue.Fields to contain
                    // "project".
                    if (pair.Key.Equals("issuetype"))
                    {
                        insertDropDown(rowNum, columnIndex, issue.Fields["project"].ViewableContent, pair.Value.ViewableContent);
                    }
                    else
                    {
                        insertDropDown(rowNum, columnIndex, "", "");
                    }
                }
            }
        }

        public void sort(bool ascending)
        {
            Range range = Sheet.Application.Selection;
            // Spans column 1 to the last column found on row 4. For example, a first empty row of
            // 12 and a last column of 8 give A5:H11.
            Range sortRange = Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[getFirstEmptyRow(4) - 1, FindLastColumn(4)]];

            if (ascending)
            {
                // range.Column is a sheet column number, and the block starts at column 1, so it
                // also indexes sortRange.Columns.
                sortRange.Sort(sortRange.Columns[range.Column], XlSortOrder.xlAscending);
            }
            else
            {
                sortRange.Sort(sortRange.Columns[range.Column], XlSortOrder.xlDescending);
            }

            // Validation is cleared after sorting and before moveDropdowns reinserts the dropdowns
            // row by row.
            sortRange.Validation.Delete();

            List<String> issueKeys = getIssueKeysFromSheet().ToList();
            List<Issue> issues = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector.getIssues(issueKeys);
            foreach (Issue issue in issues)
            {
                moveDropdowns(issue);
            }
        }
    }
}
