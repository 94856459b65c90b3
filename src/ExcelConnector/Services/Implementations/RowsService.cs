/*
 * Sorts, groups, searches and hides or shows the data rows of the active worksheet through Excel
 * interop. Data rows run from row 5 up to, but not including, the first empty row that
 * GetFirstEmptyRow(3) reports. Grouping moves each child row directly under the row whose issue
 * key matches its parent cell, then builds outline groups over runs of rows that share a parent.
 * Every sort removes validation from the sorted range and re-places dropdowns for the issues read
 * back from the sheet. The rowsVisibilityInfo field carries hidden-row state from
 * SaveRowsVisibilityInfo to RestoreRowsVisibility, so a save must come before a restore.
 */
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Utils;
using log4net;
using Microsoft.Office.Interop.Excel;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    public class RowsService : IRowsService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IEventsService eventsService;
        private readonly ISheetService sheetService;
        private readonly IActiveSheetService activeSheetService;
        private readonly IIssueUtilsService ServiceProvider;
        private readonly ILocationService locationService;
        /// <summary>
        /// Snapshot of (issueKey cell value, hidden flag) pairs in sheet row order. It is empty
        /// until the first save, so a restore before any save changes nothing.
        /// </summary>
        private List<KeyValuePair<string, bool>> rowsVisibilityInfo = new List<KeyValuePair<string, bool>>();

        [Inject]
        public RowsService(IActiveSheetService activeSheetService,
            IIssueUtilsService issueUtilsService,
            ILocationService locationService, ISheetService sheetService,
            IEventsService eventsService)
        {
            // Stored under the name ServiceProvider and used only by the two sort methods to fetch
            // issues for dropdown placement.
            ServiceProvider = issueUtilsService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;
            this.sheetService = sheetService;
            this.eventsService = eventsService;
        }

        /// <summary>
        /// With preserveGrouping, the rows' visibility is saved before ShowAllRows clears it. It is
        /// restored by issue key afterwards, so rows still get their old state after the sort has
        /// moved them. The regroup call passes sort=true, so each group is sorted internally as
        /// well. Without preserveGrouping, groups are removed and not rebuilt.
        /// </summary>
        public void Sort(bool asc, bool preserveGrouping)
        {
            if (preserveGrouping)
            {
                SaveRowsVisibilityInfo();
                ShowAllRows();
                Sort(asc);
                GroupSubTasksUnderIssue(asc, true);
                RestoreRowsVisibility();
            }
            else
            {
                UngroupAllGroups();
                Sort(asc);
            }
        }

        /// <summary>
        /// Returns at once when the GroupSubtaskOption setting is false. A null Default falls
        /// through and grouping runs.
        /// </summary>
        public void GroupSubTasksUnderIssue(bool asc = true, bool sort = false)
        {
            // Do not perform grouping if it is disabled in Options
            if (Properties.Settings.Default != null && Properties.Settings.Default.GroupSubtaskOption == false)
            {
                return;
            }

            CancelableProgressDialog groupingSubtasksDialog = new CancelableProgressDialog(Translations.translate.RowsProviderGroupingSubtasks, true);
            // The progress dialog runs modally on its own thread, so this thread keeps working and
            // polls IsCanceled between rows to stop early.
            new Thread(() => groupingSubtasksDialog.ShowDialog()).Start();
            try
            {
                // Sheet event handlers are off while rows are moved. The finally block turns them
                // back on, even after the early returns for missing columns below.
                eventsService.DisableEventHandlerOnSheet();

                UngroupAllGroups();
                var parentColumn = locationService.GetIndexOfColumnByHeader("parent");
                var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
                // Loops use i < lastRow, so the rows scanned are 5 through lastRow - 1.
                var lastRow = locationService.GetFirstEmptyRow(3);

                if (parentColumn == -1)
                {
                    log.Error("Error during grouping subtasks: couldn't find parent column.");
                    return;
                }
                if (issueKeyColumn == -1)
                {
                    log.Error("Error during grouping subtasks: couldn't find issueKey column.");
                    return;
                }

                // Dictionary where key is subtask's parent and value is the list of its children
                // Needs one pass over rows (for performance reasons, vs. using inner foreach)
                Dictionary<string, List<string>> subTaskParentAndChildren = new Dictionary<string, List<string>>();
                // One pass builds parent key to child keys in sheet order. For example, rows 7 and
                // 9 with parent A-1 give {"A-1": [key of row 7, key of row 9]}.
                for (int i = 5; i < lastRow; i++)
                {
                    if (groupingSubtasksDialog.IsCanceled)
                    {
                        break;
                    }

                    string possibleKeyOfParent = activeSheetService.Sheet.Cells[i, parentColumn].Value;
                    if (!string.IsNullOrWhiteSpace(possibleKeyOfParent))
                    {
                        if (subTaskParentAndChildren.ContainsKey(possibleKeyOfParent))
                        {
                            subTaskParentAndChildren[possibleKeyOfParent].Add(activeSheetService.Sheet.Cells[i, issueKeyColumn].Value);
                        }
                        else
                        {
                            var listOfChildIssues = new List<string>();
                            listOfChildIssues.Add(activeSheetService.Sheet.Cells[i, issueKeyColumn].Value);
                            subTaskParentAndChildren.Add(possibleKeyOfParent, listOfChildIssues);
                        }
                    }
                }
                // Move every child to be right under its parent
                foreach (var item in subTaskParentAndChildren)
                {
                    if (groupingSubtasksDialog.IsCanceled)
                    {
                        break;
                    }

                    // The parent row is looked up again for each parent, because earlier moves
                    // shift row numbers. A parent key with no row on the sheet leaves its children
                    // where they are.
                    var parentIssueIndex = locationService.GetRowNumberByIssueKey(item.Key);

                    if (parentIssueIndex == -1)
                    {
                        continue;
                    }

                    foreach (string row in item.Value)
                    {
                        var childIssueIndex = locationService.GetRowNumberByIssueKey(row);
                        // Each child is inserted at parentIssueIndex + 1, so later children push
                        // earlier ones down. Children listed [X, Y] end up as parent, Y, X.
                        MoveRowUnderAnother(childIssueIndex, parentIssueIndex + 1);

                        // Deleting a child's old row that lay above the parent shifts the parent
                        // up one row. For example, parent at 10 and child at 6: the child lands at
                        // 11, row 6 is deleted, and the parent is now at 9.
                        if (childIssueIndex < parentIssueIndex)
                            parentIssueIndex--;
                    }
                }

                // Groups are built only after all moves, since MakeGroups relies on children
                // sitting in contiguous runs.
                MakeGroups(asc, sort, groupingSubtasksDialog);
            }
            catch (Exception e)
            {
                log.Error($"Error during grouping subtasks: {e.Message}");
                log.ErrorStackTrace(e);

                // Any failure during moving or grouping is logged and shown to the user. Rows
                // already moved stay where they are.
                MessageBox.Show(string.Format(Translations.translate.RowsProviderUnknownErrorWhileGrouping, e.Message, "\n\n", e.StackTraceFormatted()), Translations.translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Close is posted to the dialog's own thread through BeginInvokeIfRequired,
                // because the dialog was shown on a different thread.
                groupingSubtasksDialog.BeginInvokeIfRequired(new MethodInvoker(() => groupingSubtasksDialog.Close()));
                eventsService.AddEventHandlerToSheet();
            }
        }

        /// <summary>
        /// Summary rows are set above their detail rows, so the parent row just above each group
        /// acts as its summary.
        /// </summary>
        private void MakeGroups(bool asc, bool sort, CancelableProgressDialog subtaskDialog)
        {
            activeSheetService.Sheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;

            var parentColumn = locationService.GetIndexOfColumnByHeader("parent");
            var lastRow = locationService.GetFirstEmptyRow(3);

            for (int i = 5; i < lastRow; i++)
            {
                if (subtaskDialog.IsCanceled)
                {
                    return;
                }

                string possibleKeyOfParent = activeSheetService.Sheet.Cells[i, parentColumn].Value;
                if (!string.IsNullOrWhiteSpace(possibleKeyOfParent))
                {
                    // A run starts at a row with a non-blank parent. i advances while the next row
                    // has the same parent text, so it ends on the run's last row. For example,
                    // rows 8 to 10 with parent A-1 and a blank row 11 give the group 8:10, and
                    // scanning resumes at 11.
                    int startGroupRow = i;
                    int endGroupRow = i;
                    while (true)
                    {
                        if (subtaskDialog.IsCanceled)
                        {
                            break;
                        }

                        string possibleKeyOfChild = activeSheetService.Sheet.Cells[i + 1, parentColumn].Value;
                        if (string.IsNullOrWhiteSpace(possibleKeyOfChild))
                        {
                            endGroupRow = i;
                            break;
                        }
                        else
                        {
                            if (possibleKeyOfParent.Equals(possibleKeyOfChild))
                            {
                                i++; // i will point to the last subtask of parent
                            }
                            else
                            {
                                // A different non-blank parent ends this run. The outer loop then
                                // starts a new run at the next row.
                                endGroupRow = i;
                                break;
                            }
                        }
                    }

                    if (subtaskDialog.IsCanceled)
                    {
                        return;
                    }

                    // The run is grouped only if its parent key still exists as a row on the
                    // sheet, so orphaned runs stay ungrouped.
                    if (locationService.GetRowNumberByIssueKey(activeSheetService.Sheet.Cells[i, parentColumn].Value) != -1)
                    {
                        // If Sort option in Options form is checked, sort every group as well
                        if (sort)
                        {
                            // Sorting inside the run happens before grouping and only reorders
                            // rows startGroupRow to endGroupRow.
                            SortRange(asc, startGroupRow, endGroupRow);
                        }

                        // Create group from startGroupRow to endGroupRow
                        activeSheetService.Sheet.Rows[$"{endGroupRow}:{startGroupRow}"].Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                }
            }
        }

        /// <summary>
        /// Ungroups rows 5 through the first empty row. The COMException raised when nothing is
        /// grouped is logged at trace level and ignored. Other exceptions propagate.
        /// </summary>
        public void UngroupAllGroups()
        {
            try
            {
                activeSheetService.Sheet.Rows[$"{5}:{locationService.GetFirstEmptyRow(3)}"].Ungroup();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                log.Trace("Cannot ungroup if there are no groups.");
            }
        }

        /// <summary>
        /// Both ranges span columns 1 through FindLastColumn(3) of their rows. Moving a row onto
        /// itself is a no-op.
        /// </summary>
        private void MoveRowUnderAnother(int moveRowIndex, int underRowIndex)
        {
            Excel.Range rowToMove = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[moveRowIndex, 1],
                                                            activeSheetService.Sheet.Cells[moveRowIndex, locationService.FindLastColumn(3)]];

            Excel.Range underRowRange = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[underRowIndex, 1],
                                                            activeSheetService.Sheet.Cells[underRowIndex, locationService.FindLastColumn(3)]];

            // If: same row
            if (moveRowIndex == underRowIndex)
            {
                return;
            }

            // The move has three steps: an empty row is inserted at underRowIndex, the source
            // values are written into it, and the source row is deleted. The write target is one
            // row above underRowRange's row as read after the insert.
            underRowRange.Insert(XlInsertShiftDirection.xlShiftDown);
            CopyRowToEmptyRowWithoutUsingClipboard(rowToMove, underRowRange.Row - 1);

            rowToMove.Delete();
        }

        /// <summary>
        /// Only Value2 is transferred, so formats are not carried over and the clipboard is left
        /// untouched. The target starts at column 1 and is as wide as the source cell count.
        /// </summary>
        private void CopyRowToEmptyRowWithoutUsingClipboard(Excel.Range rowToCopy, int indexOfEmptyRow)
        {
            Excel.Range selectedEmptyRow = (Excel.Range)activeSheetService.Sheet.Cells[indexOfEmptyRow, 1];
            Excel.Range rangeTo = (Excel.Range)activeSheetService.Sheet.Cells[indexOfEmptyRow, rowToCopy.Count];

            Excel.Range rowToCopyTo = activeSheetService.Sheet.Range[selectedEmptyRow, rangeTo];
            rowToCopyTo.Value2 = rowToCopy.Value2;
        }

        /// <summary>
        /// The Dropdowns manager is resolved from the Ninject kernel on each call.
        /// </summary>
        private void Sort(bool ascending)
        {
            Dropdowns dropdownsManager = Ninjector.ninject.Get<Dropdowns>();
            Excel.Range controller = activeSheetService.Sheet.Application.Selection;

            // The range starts at column 1, so the selection's sheet column number also serves as
            // the column index within the range. A multi-cell selection sorts by its first column.
            Excel.Range selectedRange = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[5, 1],
                                                            activeSheetService.Sheet.Cells[locationService.GetFirstEmptyRow(3) - 1, locationService.FindLastColumn(3)]];

            // Sort based on currently selected column
            if (ascending)
            {
                selectedRange.Sort(selectedRange.Columns[controller.Column], Excel.XlSortOrder.xlAscending);
            }
            else
            {
                selectedRange.Sort(selectedRange.Columns[controller.Column], Excel.XlSortOrder.xlDescending);
            }

            // Validation is removed from the whole sorted range. Dropdowns are then re-placed for
            // each issue whose key is read from the sheet in its new order.
            selectedRange.Validation.Delete();

            // List of keys of issues after they are sorted
            List<string> sortedIssueKeysList = sheetService.GetIssueKeysFromSheet().ToList();
            List<Issue> issuesFromJira = ServiceProvider.GetIssuesFromJira(sortedIssueKeysList, false);

            // Move dropdowns to their proper location
            foreach (Issue issue in issuesFromJira)
            {
                dropdownsManager.MoveDropdowns(issue);
            }
        }

        /// <summary>
        /// Works like the whole-sheet sort, but is limited to rows rangeStart through rangeEnd.
        /// Issue keys are read only from that range, so only those dropdowns are moved.
        /// </summary>
        private void SortRange(bool asc, int rangeStart, int rangeEnd)
        {
            Dropdowns dropdownsManager = Ninjector.ninject.Get<Dropdowns>();
            Excel.Range controller = activeSheetService.Sheet.Application.Selection;

            Excel.Range selectedRange = (Excel.Range)activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[rangeStart, 1],
                                                            activeSheetService.Sheet.Cells[rangeEnd, locationService.FindLastColumn(3)]];

            // Sort based on currently selected column
            if (asc)
            {
                selectedRange.Sort(selectedRange.Columns[controller.Column], Excel.XlSortOrder.xlAscending);
            }
            else
            {
                selectedRange.Sort(selectedRange.Columns[controller.Column], Excel.XlSortOrder.xlDescending);
            }

            selectedRange.Validation.Delete();

            // List of keys of issues after they are sorted
            List<string> sortedIssueKeysList = sheetService.GetIssueKeysFromJiraGeneratedSheet(selectedRange).ToList();
            List<Issue> issuesFromJira = ServiceProvider.GetIssuesFromJira(sortedIssueKeysList, false);

            // Move dropdowns to their proper location
            foreach (Issue issue in issuesFromJira)
            {
                dropdownsManager.MoveDropdowns(issue);
            }
        }

        public void SaveRowsVisibilityInfo()
        {
            // A new list is built and then assigned, so each call fully replaces the previous
            // snapshot.
            List<KeyValuePair<string, bool>> rowsVisibilityInfo = new List<KeyValuePair<string, bool>>();
            var lastRow = locationService.GetFirstEmptyRow(3);
            for (int i = 5; i < lastRow; i++)
            {
                string row = activeSheetService.Sheet.Cells[i, locationService.GetIndexOfColumnByHeader("issueKey")].Value;
                bool isHidden = activeSheetService.Sheet.Rows[i].EntireRow.Hidden;

                rowsVisibilityInfo.Add(new KeyValuePair<string, bool>(row, isHidden));
            }

            this.rowsVisibilityInfo = rowsVisibilityInfo;
        }

        public void RestoreRowsVisibility()
        {
            foreach (var row in rowsVisibilityInfo)
            {
                // Each saved key is looked up by its current row, which is why the snapshot
                // survives sorting and regrouping.
                activeSheetService.Sheet.Rows[locationService.GetRowNumberByIssueKey(row.Key)].EntireRow.Hidden = row.Value;
            }
        }

        public void ShowAllRows()
        {
            var lastRow = locationService.GetFirstEmptyRow(3);
            for (int i = 5; i < lastRow; i++)
            {
                activeSheetService.Sheet.Rows[i].EntireRow.Hidden = false;
            }
        }

        private void HideAllRows()
        {
            var lastRow = locationService.GetFirstEmptyRow(3);
            for (int i = 5; i < lastRow; i++)
            {
                activeSheetService.Sheet.Rows[i].EntireRow.Hidden = true;
            }
        }

        /// <summary>
        /// A blank or null search string simply unhides every data row.
        /// </summary>
        public void Search(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                ShowAllRows();
                return;
            }

            // All rows are unhidden first, so the hiding left by a previous search does not carry
            // over into this one.
            ShowAllRows();

            Excel.Range selectedRange = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[5, 1],
                                                            activeSheetService.Sheet.Cells[locationService.GetFirstEmptyRow(3) - 1, locationService.FindLastColumn(3)]];


            // The search is partial-match, case-insensitive, over cell values, by rows, within the
            // data range.
            Excel.Range foundCell = selectedRange.Find(searchString, Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlPart, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
            Excel.Range firstFoundCell = null;
            var foundRows = new HashSet<int>();

            // FindNext wraps around to the first hit, so the loop stops when a hit's address
            // equals the first one. The HashSet keeps a row once even if several of its cells
            // match.
            while (foundCell != null)
            {
                if (firstFoundCell == null)
                {
                    firstFoundCell = foundCell;
                }
                else if (foundCell.get_Address(Excel.XlReferenceStyle.xlA1) == firstFoundCell.get_Address(Excel.XlReferenceStyle.xlA1))
                {
                    break;
                }

                foundRows.Add(foundCell.Row);

                foundCell = selectedRange.FindNext(foundCell);
            }

            // Every data row is hidden, then matching rows are unhidden. With no match, all data
            // rows stay hidden.
            HideAllRows();
            foreach (var row in foundRows)
            {
                activeSheetService.Sheet.Rows[row].EntireRow.Hidden = false;
            }
        }
    }
}
