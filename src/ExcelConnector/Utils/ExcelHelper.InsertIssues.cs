/*
 * Reads issue keys back out of a generated issue sheet and writes issues into its rows. Reading
 * either scans the issue-key column downward from row 5 until the first empty cell, or takes the
 * key from each cell's row in a selected range. Every insert path first suspends the sheet's event
 * handler and restores it once the writes are done. It then writes each issue field whose name
 * matches a column header and attaches dropdowns for that project and issue type. Saved issues
 * also get a browse hyperlink on the key and locked fields, while new issues are coloured and
 * marked "%" instead.
 */
using ExcelConnector.Constants;
using ExcelConnector.CreateMeta;
using ExcelConnector.Extensions;
using ExcelConnector.REST.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using log4net;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {

        /// <summary>
        /// Headers sit on row 4 and data starts on row 5; the column is found by the display name
        /// of the "issuekey" field. For example, keys in rows 5 and 6 with row 7 empty give a
        /// two-key array. A missing column gives an empty array.
        /// </summary>
        public string[] getIssueKeysFromJiraGeneratedSheet()
        {
            JiraFacade jira = globals.JiraConnector;
            try
            {
                Dictionary<string, REST.Models.MetaField> fields = jira.getFields();
                int index = GetIndexOfColumnByHeader(fields["issuekey"].Name, 4);
                bool notEmpty = true;
                int row = 5;
                string issueKey;
                List<string> values = new List<string>();
                if (index == -1)
                {
                    return values.ToArray();
                }
                do
                {
                    issueKey = Sheet.Cells[row, index].Value;
                    if (string.IsNullOrEmpty(issueKey))
                        notEmpty = false;
                    else
                        values.Add(issueKey);
                    row++;
                } while (notEmpty);
                return values.ToArray();
            }
            catch (Exception ex)
            {
                log.Error("Error during getting issue keys from JIRA generated sheet: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show("Unknown error occured when getting issue keys from JIRA sheet: "+ex.Message+"\n\n Stack Trace: "+ex.StackTraceFormatted(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure this returns an array holding one null entry, not an empty array.
                return new string[1];
            }
        }

        /// <summary>
        /// Each cell in the range adds one entry, so two selected cells on the same row give that
        /// row's key twice, and a blank key cell adds null.
        /// </summary>
        public string[] getIssueKeysFromJiraGeneratedSheet(Microsoft.Office.Interop.Excel.Range range)
        {
            try
            {
                int index = GetIndexOfColumnByHeader("issueKey");
                List<string> values = new List<string>(); 
                string issueKey;
                foreach (Microsoft.Office.Interop.Excel.Range cell in range)
                {
                    issueKey = Sheet.Cells[cell.Row, index].Value;
                    values.Add(issueKey);
                }
                return values.ToArray();
            }
            catch (Exception ex)
            {
                log.Error("Error during getting issue keys from JIRA sheet: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show("Unknown error when getting issue keys from JIRA generated sheet: " + ex.Message+"\n\nStack Trace: "+ex.StackTraceFormatted(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new string[1];
            }
        }

        /// <summary>
        /// Appends the issue at the first empty row below header row 4.
        /// </summary>
        public void insertIssueToSheet(REST.Models.Issue issue)
        {
            MetaFileIO fileIO = globals.MetaFileIO;
            Agile agile = Globals.Ribbons.ExcelConnectorRibbon.helper.Agile;
            // The finally block restores the handler even if a write below throws.
            disableEventHandlerOnSheet();
            try
            {
            int emptyRow = getFirstEmptyRow(4);
            //Issue key
            int issueKeyCol = GetIndexOfColumnByHeader("issueKey");
            // The base address comes from the first hyperlink in cell A2. A slash is added only
            // when missing, so a base ending in "jira" becomes "jira/browse/ABC-12".
            String prefix = ((Range)Sheet.Cells[2, 1]).Cells.Hyperlinks[1].Address;
            if (!prefix[prefix.Length - 1].ToString().Equals("/"))
            {
                prefix += "/";
            }
            prefix += "browse/" + issue.Key;
            Sheet.Hyperlinks.Add(Sheet.Cells[emptyRow, issueKeyCol], prefix, Type.Missing, "Open in browser", issue.Key);
            // Project and issue type are read before the loop so every field's dropdown is built
            // for the same project and type; both stay empty when the issue lacks them.
            String project = "";
            if (issue.Fields.ContainsKey("project"))
            {
                project = issue.Fields["project"].ViewableContent;
            }
            String issueType = "";
            if (issue.Fields.ContainsKey("issuetype"))
            {
                issueType = issue.Fields["issuetype"].ViewableContent;
            }

            //Get sprint field key
            String sprintFieldKey = fileIO.getSprintFieldKey();

            // Fields with no matching header column are skipped. Reporter and assignee get no
            // project/type dropdown. The sprint column gets a second dropdown call with the
            // project's sprint names, which runs after the first.
            foreach (KeyValuePair<String, REST.Models.Field> kvp in issue.Fields)
            {
                int index = GetIndexOfColumnByHeader(kvp.Key);
                if (index == -1)
                    continue;
                Sheet.Cells[emptyRow, index] = kvp.Value.ViewableContent;
                if (!kvp.Key.Equals("reporter") && !kvp.Key.Equals("assignee"))
                    insertDropDown(emptyRow, index, project, issueType);
                if (kvp.Key.Equals(sprintFieldKey))
                {
                    insertDropDown(emptyRow, index, agile.getSprintNamesForProject(project));
                }
            }
            // Runs only after every value is in the row.
            disableFieldsForIssue(fileIO, emptyRow);
            }
            finally
            {
                addEventHandlerToSheet();
            }
        }

        /// <summary>
        /// Adds a not-yet-created issue as a highlighted row. There is no finally here, so the
        /// handler is restored only when every step succeeds.
        /// </summary>
        public void insertNewIssueToSheet(Issue issue)
        {
            disableEventHandlerOnSheet();

            int emptyRow = getFirstEmptyRow(4);
            //Issue key
            int issueKeyCol = GetIndexOfColumnByHeader("issueKey");

            //Add the issue to sheet
            foreach (KeyValuePair<String, Field> kvp in issue.Fields)
            {
                int index = GetIndexOfColumnByHeader(kvp.Key);
                if (index == -1)
                    continue;
                Sheet.Cells[emptyRow, index] = kvp.Value.ViewableContent;
            }
            //Color in new issue color
            int lastCol = FindLastColumn(4);
            // The loop stops before lastCol, so a lastCol of 10 colours columns 1 through 9.
            for (int i = 1; i < lastCol; i++)
            {
                Sheet.Cells[emptyRow, i].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
            }
            // The "%" overwrites any key written by the loop and marks the row as a new issue.
            Sheet.Cells[emptyRow, issueKeyCol].Value = "%";
            // Moves the selection to the start of the new row.
            Sheet.Cells[emptyRow, 1].Select();
            addEventHandlerToSheet();
        }

        /// <summary>
        /// Rewrites an existing row in place. The row is cleared first so values from the previous
        /// issue do not remain in columns this issue lacks.
        /// </summary>
        public void insertIssueToSheet(REST.Models.Issue issue, int rowNumber)
        {
            MetaFileIO fileIO = globals.MetaFileIO;
            Agile agile = Globals.Ribbons.ExcelConnectorRibbon.helper.Agile;
            disableEventHandlerOnSheet();
            try
            {
            Sheet.Rows[rowNumber, Missing.Value].Clear();
            //Issue key
            int issueKeyCol = GetIndexOfColumnByHeader("issueKey");
            String prefix = ((Range)Sheet.Cells[2, 1]).Cells.Hyperlinks[1].Address;
            if (!prefix[prefix.Length - 1].ToString().Equals("/"))
            {
                prefix += "/";
            }
            prefix += "browse/" + issue.Key;
            Sheet.Hyperlinks.Add(Sheet.Cells[rowNumber, issueKeyCol], prefix, Type.Missing, "Open in browser", issue.Key);
            List<String> fields = new List<string>();
            fields.Add("priority");
            fields.Add("fixVersions");
            fields.Add("versions");
            fields.Add("issuetype");
            //Get indices of restricted fields
            List<int> indices = new List<int>();
            foreach (String field in fields)
            {
                indices.Add(GetIndexOfColumnByHeader(field));
            }

            String projectName = "";
            String issueType = "";
            String sprintFieldKey = fileIO.getSprintFieldKey();
            if (issue.Fields.ContainsKey("project"))
            {
                projectName = issue.Fields["project"].ViewableContent;
            }
            if (issue.Fields.ContainsKey("issuetype"))
            {
                issueType = issue.Fields["issuetype"].ViewableContent;
            }
            // The issue-type column builds its dropdown from the project field and this field's
            // own value. Every other matched column, reporter and assignee included, uses the
            // project and type read above.
            foreach (KeyValuePair<String, Field> kvp in issue.Fields)
            {
                int index = GetIndexOfColumnByHeader(kvp.Key);
                if (index == -1)
                    continue;
                Sheet.Cells[rowNumber, index] = kvp.Value.ViewableContent;
                if (kvp.Key.Equals("issuetype"))
                {
                    insertDropDown(rowNumber, index, issue.Fields["project"].ViewableContent, kvp.Value.ViewableContent);
                }
                else
                {
                    insertDropDown(rowNumber, index, projectName, issueType);
                }
                if (kvp.Key.Equals(sprintFieldKey))
                {
                    insertDropDown(rowNumber, index, agile.getSprintNamesForProject(projectName));
                }
            }
            // Field locking is applied to the rewritten row after its values and dropdowns are
            // set.
            disableFieldsForIssue(fileIO, rowNumber);
            }
            finally
            {
                addEventHandlerToSheet();
            }
        }
    }
}
