/*
 * Keeps the sheet's issue rows in step with Jira data: it sorts a block of rows, saves and
 * restores which issue rows are hidden, unhides them all, and rebuilds the sheet from freshly
 * fetched issues. Hidden state is stored by issue key in rowsVisibilityInfo, so
 * restoreRowsVisibility can find each row even after sorting or refreshing has moved it.
 * saveRowsVisibilityInfo must therefore run before the rows move.
 */
using ExcelConnector.CreateMeta;
using ExcelConnector.Forms;
using ExcelConnector.REST.Models;
using ExcelConnector.REST.RESTUtils;
using ExcelConnector.Extensions;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Sorts rows rangeStart to rangeEnd by the column of the selected cell, then re-fetches
        /// those rows' issues to reposition their dropdowns.
        /// </summary>
        private void sortRange(bool asc, int rangeStart, int rangeEnd)
        {
            Range selectedCell = Sheet.Application.Selection;
            // The range starts at column 1, so the selected cell's sheet column is also its index
            // in s.Columns; a selection in column C (3) sorts by s.Columns[3], column C.
            Range s = Sheet.Range[Sheet.Cells[rangeStart, 1], Sheet.Cells[rangeEnd, FindLastColumn(4)]];
            if (asc)
            {
                s.Sort(s.Columns[selectedCell.Column], XlSortOrder.xlAscending);
            }
            else
            {
                s.Sort(s.Columns[selectedCell.Column], XlSortOrder.xlDescending);
            }
            //Need to delete any validation that may have been added to the ranged being sorted.
            s.Validation.Delete();
            // Keys are read after sorting, so they follow the new row order.
            List<string> issueKeys = getIssueKeysFromJiraGeneratedSheet(s).ToList();
            List<Issue> issues = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector.getIssues(issueKeys);
            foreach(Issue iss in issues)
            {
                moveDropdowns(iss);
            }
        }

        /// <summary>
        /// Scans data rows from row 5 up to, not including, the first empty row found by
        /// getFirstEmptyRow(4).
        /// </summary>
        public void saveRowsVisibilityInfo()
        {
            List<KeyValuePair<String, bool>> visibilityInfo = new List<KeyValuePair<String, bool>>();
            int rangeEnd = getFirstEmptyRow(4);
            for (int i = 5; i < rangeEnd; i++)
            {
                string issueKey = Sheet.Cells[i, GetIndexOfColumnByHeader("issueKey")].Value;
                bool isHidden = Sheet.Rows[i].EntireRow.Hidden;
                visibilityInfo.Add(new KeyValuePair<String, bool>(issueKey, isHidden));
            }
            // Replaces any earlier snapshot instead of adding to it.
            rowsVisibilityInfo = visibilityInfo;
        }

        public void restoreRowsVisibility()
        {
            foreach (var kv in rowsVisibilityInfo)
            {
                // Each row is found again by its key, so a row that moved since the snapshot gets
                // its own hidden state back.
                Sheet.Rows[getRowNumberByIssueKey(kv.Key)].EntireRow.Hidden = kv.Value;
            }
        }
        /// <summary>
        /// Uses the same row span as saveRowsVisibilityInfo.
        /// </summary>
        public void showAllRows()
        {
            int rangeEnd = getFirstEmptyRow(4);
            for (int i = 5; i < rangeEnd; i++)
            {
                Sheet.Rows[i].EntireRow.Hidden = false;
            }
        }


        public void refreshSheet()
        {
            MetaFileIO metafile = globals.MetaFileIO;

            // We want to show a spinning wheel while we are pulling down the refreshed data from JIRA.
            ProgressDialog fetchingScreen = new ProgressDialog("Refreshing Sheet...");
            // The dialog runs modally on its own thread so it can show while this thread does the
            // refresh.
            new Thread(() => fetchingScreen.ShowDialog()).Start();

            try
            {
                // Pre-load meta data if not already loaded
                metafile.updateMeta();

                /* Issue keys are pulled from the sheet programmatically because the list of issue keys is not always up
                 * to date with what has been added or removed from the sheet manually by the user
                 */
                List<string> issueKeys = new List<string>();
                int keyColumnIndex = GetIndexOfColumnByHeader("issueKey");
                int rangeEnd = getFirstEmptyRow(4);
                for (int i = 5; i < rangeEnd; i++)
                {
                    // Keys come from the sheet cells rather than a stored list, so rows the user
                    // added or removed by hand are counted.
                    string key = Convert.ToString(Sheet.Cells[i, keyColumnIndex].Value);
                    if (!metafile.isIssueKeyInEditMetaFile(key))
                    {
                        // A "%" key is skipped silently, without a warning.
                        if (key.Equals("%"))
                        {
                            continue;
                        }
                        else
                        {
                            log.Debug("Unknown Issue Key: " + key);
                            // Any other unknown key is left out of the fetch, so its row is gone
                            // after clearIssuesFromSheet.
                            MessageBox.Show("Unknown Issue Key: '" + key + "' found at row " + i + ". " +
                                               "This Issue will be omitted.", "Warning", MessageBoxButtons.OK,
                                               MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        issueKeys.Add(key);
                    }
                }

                // The sheet is cleared only after every key has been read from it.
                clearIssuesFromSheet();

                List<Issue> issues = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector.getIssues(issueKeys);

                // Create meta is refreshed before the issues are written back into the sheet.
                metafile.refreshCreateMetaForIssues(issues);

                foreach (Issue i in issues)
                {
                    insertIssueToSheet(i);
                }
            }
            finally
            {

                // We want to hide the spinning wheel now that the refresh operation is complete.
                fetchingScreen.BeginInvokeIfRequired(
                    new MethodInvoker(delegate ()
                    {
                        // Disposed through BeginInvokeIfRequired so it runs on the dialog's own
                        // thread, whether the refresh succeeded or threw.
                        fetchingScreen.Dispose();
                    }));
            }
        }
    }
}
