/*
 * Greys out the cells of a sheet row whose fields cannot be edited for that row's issue, and
 * reorders rows so that subtasks sit directly under their parent issue. disableFieldsForIssue
 * builds a set of allowed field keys from two sources: the meta file's issue-type fields for the
 * row's project and issue type, and the edit meta for the row's issue key. It then colors the
 * cells of every other column. groupSubTasksUnderIssue switches off the sheet event handler and
 * ungroups the sheet. It maps parents to children from the data rows, moves each child under its
 * parent, calls makeGroups, and restores the handler in finally. groupNewIssueIfNeeded does the
 * same move for a single issue, and both grouping methods stop early when GroupSubtaskOption is
 * off.
 */
using ExcelConnector.AbstractCode;
using ExcelConnector.CreateMeta;
using ExcelConnector.Enums;
using ExcelConnector.Exceptions;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Properties;
using ExcelConnector.REST;
using ExcelConnector.REST.Models;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        private void disableFieldsForIssue(MetaFileIO metaFile, int rowNumber)
        {
            try
            {
                int issueTypePos = GetIndexOfColumnByHeader("issuetype");
                int projectPos = GetIndexOfColumnByHeader("project");
                int issueKeyPos = GetIndexOfColumnByHeader("issueKey");

                Agile agile = Globals.Ribbons.ExcelConnectorRibbon.helper.Agile;
                string projectName = Sheet.Cells[rowNumber, projectPos].Value;
                string projectKey = metaFile.getProjectKeyByName(projectName);
                string issueType = Sheet.Cells[rowNumber, issueTypePos].Value;
                List<Column> columns = getColumnsData();
                // If the project name does not resolve to a key, no cell in the row is greyed.
                if (projectKey != null)
                {

                    List<string> allowedFields = new List<string>();

                    List<IssueType> issueTypes = metaFile.getIssueTypesForProjectFromMetaFile(projectKey);
                    // Only the first issue type whose name matches and whose Fields is non-null is
                    // used; types with null Fields are logged and skipped. With no match,
                    // allowedFields stays empty and only edit-meta keys count as allowed.
                    foreach (var var in issueTypes)
                    {
                        if (var.Fields == null)
                        {
                            log.Debug("No fields in issueType: " + var.Name);
                        }
                        else if (var.Name == issueType)
                        {
                            allowedFields = new List<string>(var.Fields.Keys.ToArray());
                            break;
                        }
                    }
                    //adding fields from edit meta
                    HashSet<string> allowedHashSet = new HashSet<string>(allowedFields);
                    // The edit-meta keys are merged into the same set, so a field allowed by
                    // either source stays editable.
                    Dictionary<string, MetaField> editMetaFields = metaFile.getEditMetaForIssue(Sheet.Cells[rowNumber, issueKeyPos].Value);
                    string epicLinkFieldKey = metaFile.getEpicLinkFieldKey();
                    foreach (var key in editMetaFields.Keys)
                    {
                        allowedHashSet.Add(key);
                    }
                    //adding manually calculated fields
                    if (allowedHashSet.Contains("timetracking"))
                    {
                        // A timetracking field also keeps both estimate columns editable, because
                        // those columns are not meta keys themselves.
                        if (!allowedHashSet.Contains("timeestimate")) allowedHashSet.Add("timeestimate");
                        if (!allowedHashSet.Contains("timeoriginalestimate")) allowedHashSet.Add("timeoriginalestimate");
                    }
                    //Removing potentially disrupting fields
                    if (allowedHashSet.Contains("parent")) allowedHashSet.Remove("parent");
                    // After this removal, the parent and attachment columns fall into the greying
                    // branch below even when the meta lists them.
                    if (allowedHashSet.Contains("attachment")) allowedHashSet.Remove("attachment");

                    foreach (var column in columns)
                    {
                        // The project and sprint columns enter this branch even when allowed. The
                        // sprint column is then spared only if the agile helper returns at least
                        // one sprint name for the project.
                        if (!allowedHashSet.Contains(column.Key) || column.Key.Equals("project") || column.Key.Equals(metaFile.getSprintFieldKey()))
                        {
                            if (column.Key.Equals(metaFile.getSprintFieldKey()) && agile.getSprintNamesForProject(projectName).Count > 0)
                            {
                                continue;
                            }

                            // The issueKey column is never greyed, whatever the meta says.
                            if (column.Key == "issueKey")
                            {
                                continue;
                            }

                            if (column.Key.Equals(epicLinkFieldKey) && allowedHashSet.Contains(column.Key))
                            {
                                continue;
                            }



                            // The column index is looked up again by header for each column. Only
                            // the interior color index is set to 15; the cell value is left alone.
                            Sheet.Cells[rowNumber, GetIndexOfColumnByHeader(column.Key)].Interior.ColorIndex = 15;
                        }
                    }

                }

            }
            catch (Exception exc)
            {
                // Any failure, including interop errors, is logged and shown to the user, and
                // cells already colored stay colored.
                log.Error("Error during disabling fields: " + exc.Message);
                log.ErrorStackTrace(exc);

                MessageBox.Show("Unknown error occurred when disabling fields: " + exc.Message + "\n\n Stack trace: " + exc.StackTraceFormatted());
            }

        }

        /// <summary>
        /// asc and sort are only passed through to makeGroups.
        /// </summary>
        public void groupSubTasksUnderIssue(bool asc = true, bool sort = false)
        {
            // A null Settings.Default does not stop the grouping; only an explicit false does.
            if (Settings.Default != null && !Settings.Default.GroupSubtaskOption)
            {
                return;
            }

            ProgressDialog groupingSubtasksDialog = new ProgressDialog("Grouping subtasks with their parent issues..", true);
            // This thread only animates the dialog with ten increments of 10, 20 ms apart, and
            // does not track the real work.
            new Thread(() =>
            {
                Thread.Sleep(10);
                groupingSubtasksDialog.Focus();

                for (int i = 0; i < 10; i++)
                {
                    groupingSubtasksDialog.Increment(10);
                    Thread.Sleep(20);
                }
            }).Start();
            try
            {
                // The handler stays off during the ungroup and the row moves. The finally block
                // turns it back on, including after the early returns below.
                disableEventHandlerOnSheet();
                ungroupAllGroups();

                int parentPos = GetIndexOfColumnByHeader("parent");
                int issueKeyPos = GetIndexOfColumnByHeader("issueKey");
                // Data rows are read from row 5 up to, but not including, this row.
                int lastRow = getFirstEmptyRow(4);
                // A missing column is only logged, with no message box; finally still closes the
                // dialog.
                if (parentPos == -1)
                {
                    log.Error("Error during grouping subtasks: couldn't find parent column.");
                    return;
                }

                if (issueKeyPos == -1)
                {
                    log.Error("Error during grouping subtasks: couldn't find issueKey column.");
                    return;
                }

                // Children are listed in sheet order under their parent key. For example, rows A-2
                // and A-3, both with parent A-1, give {"A-1": ["A-2", "A-3"]}.
                Dictionary<string, List<string>> parentToChildren = new Dictionary<string, List<string>>();
                for (int row = 5; row < lastRow; row++)
                {
                    string issueParent = Sheet.Cells[row, parentPos].Value;
                    if (!string.IsNullOrWhiteSpace(issueParent))
                    {
                        if (parentToChildren.ContainsKey(issueParent))
                        {
                            parentToChildren[issueParent].Add(Sheet.Cells[row, issueKeyPos].Value);
                        }
                        else
                        {
                            var issueKeys = new List<string>();
                            issueKeys.Add(Sheet.Cells[row, issueKeyPos].Value);
                            parentToChildren.Add(issueParent, issueKeys);
                        }
                    }
                }

                foreach (var parentToChild in parentToChildren)
                {
                    // A parent that is not in the sheet is skipped, and its children stay where
                    // they are.
                    int parentRow = getRowNumberByIssueKey(parentToChild.Key);
                    if (parentRow == -1)
                    {
                        continue;
                    }

                    foreach (var key in parentToChild.Value)
                    {
                        int childRow = getRowNumberByIssueKey(key);
                        moveRowUnderAnother(childRow, parentRow + 1);
                        // Moving a child from above the parent shifts the parent up one row. For
                        // example, with the parent at row 10 and a child at row 7, parentRow
                        // becomes 9, so the next child goes under the parent's new position.
                        if (childRow < parentRow) parentRow--;
                    }
                }
                // Groups are built only after all rows are moved.
                makeGroups(asc, sort);
            }
            catch (Exception e)
            {
                log.Error("Error during grouping subtasks: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show(
                    "Unknown error occurred when grouping subtasks: " + e.Message
                    + "\n\n Stack Trace: " + e.StackTraceFormatted(), 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1
                    );
            }
            finally
            {
                // Closing is posted through BeginInvokeIfRequired so that it runs on the dialog's
                // own thread.
                groupingSubtasksDialog.BeginInvokeIfRequired(new MethodInvoker(() =>
                {
                    groupingSubtasksDialog.Close();
                    groupingSubtasksDialog.Increment(100);
                }));
                addEventHandlerToSheet();
            }
        }

        public void groupNewIssueIfNeeded(Issue issue)
        {
            if (Settings.Default != null && !Settings.Default.GroupSubtaskOption)
            {
                return;
            }

            // A subtask is recognized only by a non-blank viewable value in its parent field.
            if (!string.IsNullOrWhiteSpace(issue.Fields["parent"].ViewableContent))
            {
                int parentRow = getRowNumberByIssueKey(issue.Fields["parent"].ViewableContent);
                int childRow = getRowNumberByIssueKey(issue.Key);
                // If the parent is not in the sheet, the new issue's row is left where it is.
                if (parentRow == -1)
                {
                    return;
                }

                // The row is only moved here; makeGroups is not called, so outline groups are not
                // rebuilt by this method.
                moveRowUnderAnother(childRow, parentRow + 1);
            }
        }
    }
}
