/*
 * Builds send-ready issues from the chosen worksheet rows, naming each column by its header in row
 * 4 and choosing cells by their fill colour index. Project names come from the meta file and are
 * used to check each row's project. An empty cell coloured 50 or 3, a bad issue type or an unknown
 * project aborts the whole read with null. Other per-cell errors are logged, shown and skipped.
 * Each row's fields then go to IssueToSend with a flag picked by the colour of its issueKey cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelConnector.CreateMeta;
using ExcelConnector.Extensions;
using ExcelConnector.REST.Models;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        ///     Reading all chosen issues data
        /// </summary>
        /// <param name="rows">The issues to be read</param>
        /// <returns>Array of the issues</returns>
        public IssueToSend[] getIssuesFromSheet(int[] rows)
        {
            MetaFileIO metaFileIOClass = globals.MetaFileIO;
            var issues = new List<IssueToSend>();
            var projectsNames = metaFileIOClass.getProjectsNamesFromMetaFile();
            foreach (var row in rows)
            {
                var fields = new Dictionary<string, string>();
                // FindLastColumn(4) is evaluated again on every pass, so the loop bound follows
                // the header row.
                for (var col = 1; col <= FindLastColumn(4); col++)
                    try
                    {
                        string colName = Sheet.Cells[4, col].Value;
                        // These three columns are read whatever their colour; any other column is
                        // read only when its colour index is 40, 35, 50 or 3.
                        var projectKey = colName == "issueKey" ||
                                         colName == "project" ||
                                         colName == "issuetype";

                        if (projectKey ||
                            Sheet.Cells[row, col].Interior.ColorIndex == 40 ||
                            Sheet.Cells[row, col].Interior.ColorIndex == 35 ||
                            Sheet.Cells[row, col].Interior.ColorIndex == 50 ||
                            Sheet.Cells[row, col].Interior.ColorIndex == 3)
                        {
                            // No message is shown here, and rows already read are discarded along
                            // with this one.
                            if ((Sheet.Cells[row, col].Interior.ColorIndex == 50 ||
                                 Sheet.Cells[row, col].Interior.ColorIndex == 3) &&
                                Sheet.Cells[row, col].Value == null)
                                return null;

                            // An issue type counts as invalid when it is empty or its cell has
                            // colour index 15.
                            if (colName.Equals("issuetype") &&
                                (Sheet.Cells[row, col].Value == null ||
                                 Sheet.Cells[row, col].Interior.ColorIndex == 15))
                            {
                                MessageBox.Show(@"There is at least one invalid project name or issue type.", @"Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1);
                                return null;
                            }
                            // A project must be non-empty and appear in the meta file's project
                            // names.
                            if (colName.Equals("project") &&
                                (Sheet.Cells[row, col].Value != null &&
                                 !projectsNames.Contains(Sheet.Cells[row, col].Value.ToString()) ||
                                 Sheet.Cells[row, col].Value == null))
                            {
                                MessageBox.Show(@"There is at least one invalid project name or issue type.", @"Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1);
                                return null;
                            }

                            // A project value is kept even with colour 15, while other colour-15
                            // cells are dropped. Empty cells of any other colour are added with a
                            // null value. A repeated header makes Add throw, which the catch
                            // reports before moving on.
                            if ((colName.Equals("project") || Sheet.Cells[row, col].Interior.ColorIndex != 15) &&
                                Sheet.Cells[row, col].Value != null)
                                fields.Add(colName, Sheet.Cells[row, col].Value.ToString());
                            else if (Sheet.Cells[row, col].Interior.ColorIndex != 15)
                                fields.Add(colName, null);
                        }
                    }
                    catch (Exception e)
                    {
                        // After the report the loop moves to the next column, so the row can still
                        // be sent with some fields missing.
                        log.Error($"Error during fetching issues from sheet: {e.Message}");
                        log.ErrorStackTrace(e);
                        MessageBox.Show(
                            $@"Unknown error occurred when fetching issues from worksheet: {e.Message}{"\n\n"} Stack Trace: {e.StackTraceFormatted()}",
                            @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }

                var issueToAdd = new IssueToSend();
                // Colour 36 passes false and colour 35 passes true. With any other colour,
                // prepareToSend is not called, yet the issue is still added.
                if (Sheet.Cells[row, GetIndexOfColumnByHeader("issueKey")].Interior.ColorIndex == 36)
                    issueToAdd.prepareToSend(fields, false);
                else if (Sheet.Cells[row, GetIndexOfColumnByHeader("issueKey")].Interior.ColorIndex == 35)
                    issueToAdd.prepareToSend(fields, true);
                issues.Add(issueToAdd);
            }
            // Holds one issue per input row, in the order given.
            return issues.ToArray();
        }
    }
}
