/*
 * Reads issue keys from the issue-key column of the active sheet, either across all data rows or
 * only within the user's selection, and skips cells holding "%". RefreshSelectedIssues feeds the
 * selected keys into a Jira fetch, updates edit and create meta for the results, and then writes
 * each issue back into the sheet. ParseJiraResponse does the same meta work for a fresh result set
 * and inserts columns while a progress dialog runs on its own thread. IsSelectedIssueChanged
 * checks the fill color of an issue's key cell and asks the user before reporting it as changed.
 */
using ExcelConnector.Extensions;

namespace ExcelConnector.Services.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Forms;
    using log4net;
    using Microsoft.Office.Interop.Excel;
    using Models.Issues;
    using Translations;
    using Interfaces;

    using IExcel = Microsoft.Office.Interop.Excel;

    /// <inheritdoc />
    public partial class IssueUtilsService : IIssueUtilsService
    {
        /// <inheritdoc />
        public List<string> GetAllIssueKeysFromSheet()
        {
            var keys = new List<string>();

            var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");

            // Rows are read from 5 up to, but not including, this row; for example, a result of 8
            // reads rows 5, 6 and 7.
            var allInsertedIssuesCount = locationService.GetFirstEmptyRow(3);

            for (var curRow = 5; curRow < allInsertedIssuesCount; curRow++)
            {
                string curKey = Convert.ToString(activeSheetService.Sheet.Cells[curRow, issueKeyColumn].Value);

                // Rows whose key cell holds "%" are left out of the result.
                if (!curKey.Equals("%"))
                {
                    keys.Add(curKey);
                }
            }

            return keys;
        }

        /// <summary>
        ///     Get list of unique issue keys in user selection (no duplicates).
        /// </summary>
        /// <returns>unique list of issue keys</returns>
        public List<string> GetSelectedIssueKeys()
        {
            // A set is used so a row reached more than once through the selection adds its key
            // only once.
            var keys = new HashSet<string>();

            var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");

            foreach (IExcel.Range curRow in activeSheetService.Sheet.Application.Selection.Rows)
            {
                // The null test comes first, so empty key cells are skipped before Equals is
                // called on them.
                if ((string)activeSheetService.Sheet.Cells[curRow.Row, issueKeyColumn].Value != null
                    && !((string)activeSheetService.Sheet.Cells[curRow.Row, issueKeyColumn].Value).Equals("%"))
                {
                    keys.Add(activeSheetService.Sheet.Cells[curRow.Row, issueKeyColumn].Value);
                }
            }
            return keys.ToList();
        }

        /// <summary>
        ///     Get issue(s) from Jira by given issue key(s).
        ///     Update each issue with edit and create meta info
        ///     Fill column values with issues' latest data
        /// </summary>
        public void RefreshSelectedIssues()
        {
            var selectedIssueKeys = GetSelectedIssueKeys();

            // An empty selection returns here, before any request to Jira.
            if (!selectedIssueKeys.Any())
                return;

            var refreshedIssues = GetIssuesFromJira(selectedIssueKeys, false);
            // Meta is refreshed before the loop, so each row is rewritten only after its edit and
            // create meta are current.
            metaService.UpdateEditMetaAndTransitions(refreshedIssues);
            metaService.RefreshCreateMetaForIssues(refreshedIssues);

            foreach (var issue in refreshedIssues)
            {
                InsertNewIssueOrOverrideOld(issue);
            }
        }

        /// <summary>
        /// Parse a list of issues' responses from Jira and map fields into sheet columns
        /// </summary>
        /// <param name="issues">List of Jira issues</param>
        public void ParseJiraResponse(List<Issue> issues)
        {
            var parsingProgressDialog =
                new ProgressDialog(translate.FilterActionsParsingResponse, true);

            // The dialog is shown modally on a separate thread, so the parsing below keeps running
            // on the calling thread.
            var progressDialogThread = new Thread(() => parsingProgressDialog.ShowDialog());
            progressDialogThread.Start();

            try
            {
                metaService.UpdateEditMetaAndTransitions(issues);
                var projectKeySet = new HashSet<string>();
                foreach (var issue in issues)
                {
                    // Collects the distinct project keys of all issues so that create meta is
                    // filled once per project.
                    projectKeySet.Add(issue.Fields["project"].ViewableContent);
                }

                metaService.FillCreateMetaDetailsForProject(projectKeySet);
                columnService.InsertColumnsToSheet(issues, projectKeySet, sheetService.HasColumns());
            }
            finally
            {
                // Closing happens in finally, so the dialog also goes away when parsing throws.
                parsingProgressDialog.BeginInvokeIfRequired(() => parsingProgressDialog.Close());
            }
        }

        /// <summary>
        /// Check if selected issue has unsaved changes in Excel.
        /// </summary>
        /// <param name="issueKey">Key of issue to check</param>
        /// <returns>Flag indicating if refreshing this issue will cause loss of data</returns>
        public bool IsSelectedIssueChanged(string issueKey)
        {
            var issueChanged = false;

            var issueKeyColumnIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            var issueKeyRowIndex = locationService.GetRowNumberByIssueKey(issueKey);

            // The key cell counts as changed when its fill color index is 36 or 35.
            if (activeSheetService.Sheet.Cells[issueKeyRowIndex, issueKeyColumnIndex].Interior.ColorIndex == 36
                || activeSheetService.Sheet.Cells[issueKeyRowIndex, issueKeyColumnIndex].Interior.ColorIndex == 35)
            {
                issueChanged = true;
            }

            if (issueChanged)
            {
                // Button2 (No) is the default, so pressing Enter keeps the issue flagged as
                // changed.
                var dialogResult = MessageBox.Show(string.Format(translate.IssueUtilsDiscardChanges, issueKey),
                    translate.IssueUtilsRefreshIssue,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                // Yes means the user agrees to discard the edits, so false is returned and the
                // caller may refresh the issue.
                if (dialogResult == DialogResult.Yes)
                {
                    issueChanged = false;
                }
                else if (dialogResult == DialogResult.No)
                {
                    issueChanged = true;
                }
            }

            return issueChanged;
        }
    }
}
