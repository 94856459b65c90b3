/*
 * Reads and rebuilds the issue rows of a worksheet whose data starts at row 5 and stops before the
 * row FindLastRow returns. The refresh methods collect the distinct selected data rows, clear
 * their bold font and fill, and pass their Key cells to refresh overloads, either as one array or
 * row by row. CheckSubtasksForIssues asks the JIRA connector for subtasks of the sheet's keys and
 * deletes rows whose key is not a key of that result. It then inserts subtask rows below each
 * parent and groups them into outlines tracked in groupedRanges. Sheet edits are wrapped in
 * UnProtectSheet and ProtectSheet calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel2JIRA.Constants;
using Excel2JIRA.Properties;
using Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    partial class ExcelPopulator:ExcelWorker
    {
        public void RefreshIssuesNew(Range selectedRange)
        {
            // Rows are gathered across every area of a multi-area selection; the Contains check
            // drops rows that appear in overlapping areas, and rows 1 to 4 and rows at or below
            // FindLastRow are never included.
            var rowsArray = new List<int>();
            var issuesCount = FindLastRow();
            foreach (Range area in selectedRange.Areas)
            {
                foreach (Range row in area.Rows)
                {
                    if (row.Row > 4 && row.Row < issuesCount && !rowsArray.Contains(row.Row))
                    {
                        rowsArray.Add(row.Row);
                    }
                }
            }

            // One slot per data row, indexed by row minus 5: with FindLastRow at 12 the array has
            // 7 slots for rows 5 to 11, and row 5 lands in slot 0; slots of unselected rows stay
            // null.
            string[] cellsArray = new string[FindLastRow() - 4 - 1];
            int keyColumn=GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            var lastColumn = FindLastColumn();
            foreach (var i in rowsArray)
            {
                (sheet.Rows[i, Type.Missing] as Range).Font.Bold = false;
                // ColorIndex 2 sets the fill from the workbook palette, replacing any highlight on
                // the row across all used columns.
                sheet.Range[sheet.Cells[i, 1], sheet.Cells[i, lastColumn]].Interior.ColorIndex = 2;
                cellsArray[i - 4 - 1] = sheet.Cells[i, keyColumn].Value.ToString();

            }
            // The whole positional array goes to the string-array overload in one call.
            this.RefreshIssuesNew(cellsArray);

        }

        public void RefreshIssueAfterCreateNew(Range selectedRange)
        {
            var rowsArray = new List<int>();
            var issuesCount = FindLastRow();
            foreach (Range area in selectedRange.Areas)
            {
                foreach (Range row in area.Rows)
                {
                    if (row.Row > 4 && row.Row < issuesCount && !rowsArray.Contains(row.Row))
                    {
                        rowsArray.Add(row.Row);
                    }
                }
            }
            var startIndex = FindLastRow() - 1;
            int keyColumn = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            var lastColumn = FindLastColumn();
            foreach (var i in rowsArray)
            {
                (sheet.Rows[i, Type.Missing] as Range).Font.Bold = false;
                sheet.Range[sheet.Cells[i, 1], sheet.Cells[i, lastColumn]].Interior.ColorIndex = 2;

                // Unlike RefreshIssuesNew, each row is refreshed on its own, passing its row
                // number along with its key.
                this.RefreshOneIssueNew(i, sheet.Cells[i, keyColumn].Value.ToString());
            }

        }

        public void UngroupRows()
        {
            // groupedRanges doubles as a flag: null means there is nothing to ungroup, and this
            // call only creates the empty list that AddAllSubtasks then fills.
            if (groupedRanges != null)
            {
                // Covers rows 5 through two rows above FindLastRow.
                var allRows = sheet.Rows[string.Format("{0}:{1}", 5, FindLastRow() - 2), Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                allRows.OutlineLevel = 1;
                allRows.Group();
                allRows.Ungroup();
                groupedRanges.Clear();
            }
            else
            {
                groupedRanges = new List<Range>();
            }
        }

        public void GroupRows()
        {
            // Re-applies grouping to the row ranges recorded by AddAllSubtasks, and does nothing
            // while the list is null.
            if (groupedRanges != null)
            {
                foreach (var groupedRange in groupedRanges)
                {
                    groupedRange.Group();
                }
            }
        }

        public void CheckSubtasksForIssues()
        {
            // Must run first, because AddAllSubtasks adds to groupedRanges and this call
            // guarantees the list exists.
            this.UngroupRows();
            var keyColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Key"]];

            var issuesCount = FindLastRow();
            var updatedSubtasks = InstanceManager.Instance.JiraConnector.GetSubtasksForIssues(GetIssueKeysFromSheet());
            this.AddAllSubtasks(updatedSubtasks);
            // Resetting an empty list to null makes the next GroupRows a no-op and the next
            // UngroupRows skip the outline reset.
            if (groupedRanges.Count == 0)
            {
                groupedRanges = null;
            }
            return;
        }

        private void AddAllSubtasks(Dictionary<string, string[]> subtasks)
        {
            var issues = new List<string>(this.GetIssueKeysFromSheet());
            var currentRow = 5;
            foreach (var issue in issues)
            {
                this.UnProtectSheet();
                // A deleted row shifts the rows below it up, so currentRow only advances when a
                // row is kept; with keys listed in row order, currentRow stays on the row of the
                // key being examined.
                if (!subtasks.ContainsKey(issue))
                {
                    sheet.Rows[currentRow, Type.Missing].Delete();
                }
                else
                {
                    currentRow++;
                }
                this.ProtectSheet();
            }
            currentRow = 5;
            // Keys are re-read because the first pass changed which rows exist.
            issues = new List<string>(this.GetIssueKeysFromSheet());

            foreach (var issue in issues)
            {
                if (subtasks.ContainsKey(issue))
                {
                    foreach (var subtask in subtasks[issue])
                    {
                        {
                            currentRow++;
                            this.UnProtectSheet();
                            // The new row goes directly under the parent or the previous subtask,
                            // pushing the next parent down by one row.
                            sheet.Rows[currentRow, Type.Missing].Insert();
                            sheet.Cells[currentRow, columnNames[ExcelConstants.LocaleUserFieldsInv["Key"]]].Value = subtask;

                            var jiraMainUrl = this.GetJiraURLfromSheet();
                            var linkLocation = (jiraMainUrl + "/browse/" + subtask);
                            // The link is anchored on the Key cell and points at the subtask's
                            // browse page under the sheet's JIRA URL.
                            sheet.Cells[currentRow, 1].Hyperlinks.Add(
                                sheet.Cells[currentRow, GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"])],
                                linkLocation);
                        }

                    }
                    var groupStart = subtasks[issue].Length;
                    if (groupStart > 0)
                    {
                        // With the parent at row 5 and three subtasks, currentRow ends at 8 and
                        // the range is rows 6:8; the following currentRow++ then lands on the next
                        // parent at row 9.
                        var groupRange = sheet.Rows[string.Format("{0}:{1}", currentRow - groupStart + 1, currentRow), Type.Missing] as Range;
                        groupRange.OutlineLevel = 1;
                        groupRange.Group();
                        groupedRanges.Add(groupRange);
                    }
                }
                currentRow++;
            }
                // Inside borders are applied from row 5 to the last used row and column, so they
                // also cover the inserted subtask rows.
                var panelBorder = sheet.Range[sheet.Cells[5, 1],
                                          sheet.Cells[this.FindLastRow(), this.FindLastColumn()]].Borders;
                panelBorder[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                panelBorder[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                this.ProtectSheet();
            }
        

        public void LockWorkLog()
        {
            List<string> columns = GetAllHeaders();
            var rowsCount = FindLastRow();
            this.UnProtectSheet();
            // Each of the three work-log columns is handled only if its header exists; the Locked
            // value comes from the matching user setting and takes effect once ProtectSheet runs.
            if (columns.Contains(ExcelConstants.LocaleUserFieldsInv["Original Estimate"]))
            {
                int columnIndex = columnNames[ExcelConstants.LocaleUserFieldsInv["Original Estimate"]];
                for (int i = 5; i < rowsCount; i++)
                {
                    sheet.Cells[i, columnIndex].Locked = Settings.Default.OriginalEstimate;
                }
            }
            if (columns.Contains(ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]))
            {
                int columnIndex = columnNames[ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]];
                for (int i = 5; i < rowsCount; i++)
                {
                    sheet.Cells[i, columnIndex].Locked = Settings.Default.RemainingEstimate;
                }
            }
            if (columns.Contains(ExcelConstants.LocaleUserFieldsInv["Time Spent"]))
            {
                int columnIndex = columnNames[ExcelConstants.LocaleUserFieldsInv["Time Spent"]];
                for (int i = 5; i < rowsCount; i++)
                {
                    sheet.Cells[i, columnIndex].Locked = Settings.Default.TimeSpent;
                }
            }
            this.ProtectSheet();
        }
    }
}
