/*
 * Turns the chosen worksheet rows into IssueToSend objects, using row 3 as the header row that
 * names each field. For each row it walks the columns up to the last one used in row 3. It keeps
 * the issueKey, project and issuetype columns, plus cells whose fill colour index is 40, 35, 50 or
 * 3. It checks project and issue type, merges log-work fields, and splits the built issues into
 * valid and invalid lists. Invalid issues get their failing cells coloured and one warning that
 * counts them, and only valid issues are returned.
 */
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        public IssueToSend[] GetIssuesFromSheet(int[] rows)
        {
            var issues = new List<IssueToSend>();
            var invalidIssues = new List<IssueToSend>();
            var projects = metaService.GetProjectsNamesFromMetaFile();

            foreach (var row in rows)
            {
                var fields = new Dictionary<string, string>();
                IssueToSend issue;
                // The column bound comes from the last used column of header row 3, so a column
                // without a header is never read.
                for (var col = 1; col <= locationService.FindLastColumn(3); col++)
                {
                    try
                    {
                        string cellVal = activeSheetService.Sheet.Cells[3, col].Value;

                        if (cellVal == "issueKey" || cellVal == "project" || cellVal == "issuetype" || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 40 || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 35 || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 50 || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 3)
                        {
                            if ((activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 50 || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 3) && activeSheetService.Sheet.Cells[row, col].Value == null)
                            {
                                // An empty cell coloured 50 or 3 returns null for the whole call,
                                // with no message, dropping issues already built from earlier
                                // rows.
                                return null;
                            }

                            if (cellVal.Equals("issuetype"))
                            {
                                // The issuetype cell must hold a value and must not be coloured
                                // 15, or the user is warned and the call returns null.
                                if (activeSheetService.Sheet.Cells[row, col].Value == null || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex == 15)
                                {
                                    DialogResult result = MessageBox.Show(Translations.translate.IssueUtilsInvalidProjectOrIssueType, Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    return null;
                                }
                            }

                            if (cellVal.Equals("project"))
                            {
                                // The project must be present and its text must match one of the
                                // project names read from the meta file.
                                if ((activeSheetService.Sheet.Cells[row, col].Value != null && !projects.Contains(activeSheetService.Sheet.Cells[row, col].Value.ToString())) || activeSheetService.Sheet.Cells[row, col].Value == null)
                                {
                                    DialogResult result = MessageBox.Show(Translations.translate.IssueUtilsInvalidProjectOrIssueType, Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    return null;
                                }
                            }

                            // Filled cells are stored as text unless coloured 15, though the
                            // project column is stored whatever its colour.
                            if ((cellVal.Equals("project") || activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex != 15) && activeSheetService.Sheet.Cells[row, col].Value != null)
                            {
                                // The field key is the header text from row 3, so a repeated
                                // header makes Add throw, which the catch below handles.
                                fields.Add(activeSheetService.Sheet.Cells[3, col].Value, activeSheetService.Sheet.Cells[row, col].Value.ToString());
                            }
                            else if (activeSheetService.Sheet.Cells[row, col].Interior.ColorIndex != 15)
                            {
                                // An empty cell is stored as a null field only if it was edited or
                                // its header does not start with customfield, so untouched empty
                                // custom-field columns are left out.
                                if (IsCellEdited(row, col) || !cellVal.ToLower().StartsWith("customfield"))
                                {
                                    fields.Add(activeSheetService.Sheet.Cells[3, col].Value, null);
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // A failure is logged and shown for that column only, and the loop goes
                        // on, so the row can still become an issue without that field.
                        log.Error("Error during fetching issues from sheet: " + e.Message);
                        log.ErrorStackTrace(e);
                        MessageBox.Show(string.Format(translate.IssueUtilsUnknownErrorWhileFetch, e.Message, "\n\n", e.StackTraceFormatted()), translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }

                if (ContainsAnyOfLogWorkFields(fields))
                {
                    if (ContainsOneOfLogWorkFields(fields, out string logWorkTimeFieldLabel))
                    {
                        // The value for the log-work time field is read from whichever column has
                        // that label as its header, and it is null when the cell is empty.
                        fields.Add(logWorkTimeFieldLabel, activeSheetService.Sheet.Cells[row, locationService.GetIndexOfColumnByHeader(logWorkTimeFieldLabel)].Value?.ToString());
                    }
                    fields = logWorkService.RecalculateTimeFromAllLogWorkFields(fields);
                }

                // The issue keeps its row number so that ColorFailedFieldsForIssue can mark the
                // failing cells in that row.
                issue = new IssueToSend(fields, row);
                if (issue.IsValid())
                {
                    issues.Add(issue);
                }
                else
                {
                    ColorFailedFieldsForIssue(row, issue);
                    invalidIssues.Add(issue);
                }
            }

            if (invalidIssues.Any())
            {
                // One summary warning is shown after all rows are done, giving the number of
                // rejected issues.
                MessageBox.Show(string.Format(Translations.translate.IssueUtilsProvidedIssuesContainedErrors, invalidIssues.Count), Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return issues.ToArray();
        }
    }
}
