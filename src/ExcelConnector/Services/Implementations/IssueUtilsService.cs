/*
 * Writes issues into the active worksheet and marks which of their cells may be edited. Bulk and
 * single-row inserts both build an array of display values, write it to the sheet in one
 * assignment, add a browse hyperlink on the key cell, set up dropdowns, and then grey out fields
 * that metadata does not allow editing. Sheet writes run with the sheet's event handler removed
 * and added back afterwards, so the handler does not fire for them. RefreshIssuesOnSheet ties
 * these together: update metadata, fetch issues, clear the issue rows, refresh edit and create
 * metadata, then reinsert. Column indexes from the location service are 1-based, so array slots
 * use the index minus one.
 */
using ExcelConnector.Models;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Constants;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ExcelConnector.Forms;
using System.Threading;
using System.Linq;
using ExcelConnector.Extensions;
using DropdownListImplemented = ExcelConnector.Utils.Dropdowns;
using Ninject;
using log4net;
using ExcelConnector.Api;
using ExcelConnector.Translations;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        private readonly IApiFacade apiFacade;
        private readonly IMetaService metaService;
        private readonly IAgileService agileService;
        private readonly ILocationService locationService;
        private readonly IActiveSheetService activeSheetService;
        private readonly IColumnService columnService;
        private readonly ISheetService sheetService;
        private readonly IEventsService eventsService;
        private readonly ILogWorkService logWorkService;
        private readonly IExcelApiFacade excelApiFacade;

        /// <summary>
        /// Ninject calls this constructor and supplies every collaborator, and the fields keep them
        /// for the life of the service.
        /// </summary>
        [Inject]
        public IssueUtilsService(IActiveSheetService activeSheetService, IApiFacade apiFacade, IMetaService metaService, IAgileService agileService, ILocationService locationService, IColumnService columnService, ISheetService sheetService, IEventsService eventsService, ILogWorkService logWorkService, IExcelApiFacade excelApiFacade) {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.agileService = agileService;
            this.locationService = locationService;
            this.activeSheetService = activeSheetService;
            this.columnService = columnService;
            this.sheetService = sheetService;
            this.eventsService = eventsService;
            this.logWorkService = logWorkService;
            this.excelApiFacade = excelApiFacade;
        }

        /// <summary>
        /// Called before any values are written, so the dropdown columns already have text format
        /// when the value array lands. Each pass formats whole columns found by header.
        /// </summary>
        private void SetCellTypeForDropdowns(int issueCount) {
            var firstEmptyRow = locationService.GetFirstEmptyRow();

            for (var i = 0; i < issueCount; i++) {
                SetCellTypeForEachDropdownName(firstEmptyRow + i);
            }

        }

        private void SetCellTypeForEachDropdownName(int row) {
            NormalDropdowns.NORMAL_DROPDOWNS.ToList().ForEach(SetCellTypeForDropdownName);
        }

        private void SetCellTypeForDropdownName(string dropdownName) {
            // A result of -1 means the header is not among the configured columns, so nothing is
            // formatted. The format "@" is Excel's text format, which keeps values from being
            // reinterpreted as numbers or dates.
            var index = locationService.GetIndexOfColumnByHeader(dropdownName);
            if (index != -1) {
                activeSheetService.Sheet.Columns[index].NumberFormat = "@";
            }
        }

        // Do not add to eventhandler
        // Adds issues from a list to the sheet after first empty row after header
        public void InsertIssuesToSheet(List<Issue>issues) {

            // The dropdown helper is resolved from the container on each call instead of being
            // injected.
            var dropdown = Ninjector.ninject.Get<DropdownListImplemented>();

            // With an empty list nothing is written, but column visibility is still applied.
            if (issues.Count == 0) {
                columnService.SetVisibilityFromSettings();
                return;
            }

            // The finally block adds the handler back even if a write throws.
            eventsService.DisableEventHandlerOnSheet();
            try {

            // The array has one row per issue and one column per configured column. Fields without
            // a column leave their slot null, and that cell is written empty.
            var objectArray = new object[issues.Count, locationService.ColumnLocationsFromSettings.Count];
            var firstEmptyRow = locationService.GetFirstEmptyRow();
            // The target block begins at the first empty row and spans one row per issue. With
            // first empty row 7 and 3 issues it covers rows 7 to 9.
            var range = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[firstEmptyRow, 1], activeSheetService.Sheet.Cells[issues.Count + firstEmptyRow - 1, locationService.ColumnLocationsFromSettings.Count]];
            // The height and width are restored after the writes, so the block keeps its earlier
            // sizing.
            var formerRowHeight = range.RowHeight;
            var formerColumnWidth = range.ColumnWidth;
            // The base address comes from the first hyperlink in cell A2. A base without a
            // trailing slash gets one, so the base, then browse/, then the key forms the issue
            // page address.
            var jirapath = ((Excel.Range)activeSheetService.Sheet.Cells[2, 1]).Cells.Hyperlinks[1].Address;
            var issueKeyIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            if (!jirapath[jirapath.Length - 1].ToString().Equals("/")) {
                jirapath += "/";
            }

            jirapath += "browse/";

            SetCellTypeForDropdowns(issues.Count);

            for (var i = 0; i < issues.Count; i++) {
                foreach (var field in issues[i].Fields) {
                    var index = locationService.GetIndexOfColumnByHeader(field.Key);
                    if (index != -1) {
                        // For example, a field whose header sits in column 3 goes into array slot
                        // 2.
                        objectArray[i, index - 1] = field.Value.ViewableContent;
                    }
                    else { continue; }
                }
            }

            range.Value2 = objectArray;
            for (var i = 0; i < issues.Count; i++) {
                // The link shows the key as its text and the translated text as its tip. The
                // project and issuetype fields are indexed directly here, so every issue on this
                // path must carry both.
                activeSheetService.Sheet.Hyperlinks.Add(activeSheetService.Sheet.Cells[firstEmptyRow + i, issueKeyIndex], jirapath + issues[i].Key, Type.Missing, translate.IssueUtilsOpenInBrowser, issues[i].Key);
                DisableFieldsForIssue(firstEmptyRow + i, issues[i].Fields["project"].ViewableContent, issues[i].Fields["issuetype"].ViewableContent, issues[i].Key);
            }

            // Dropdowns are created for all inserted rows, counting from the first empty row.
            dropdown.InitDropDowns(issues, firstEmptyRow);
            range.ColumnWidth = formerColumnWidth;
            range.RowHeight = formerRowHeight;

            } finally {
                eventsService.AddEventHandlerToSheet();
            }
            columnService.SetVisibilityFromSettings();
        }

        /// <summary>
        /// A rowNumber of -1 means append at the first empty row. Any other value overwrites that
        /// row.
        /// </summary>
        public void InsertIssueToSheet(Issue issue, int rowNumber = -1) {
            var dropdown = Ninjector.ninject.Get<DropdownListImplemented>();

            if(rowNumber == -1) {
                 rowNumber = locationService.GetFirstEmptyRow();
            }
            var objectArray = new object[locationService.ColumnLocationsFromSettings.Count];
            var range = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[rowNumber, 1], activeSheetService.Sheet.Cells[rowNumber, locationService.ColumnLocationsFromSettings.Count]];
            var formerRowHeight = range.RowHeight;
            var formerColumnWidth = range.ColumnWidth;
            eventsService.DisableEventHandlerOnSheet();
            try {
            // The row is cleared first, so comments, links, validation and colours left by an
            // earlier issue do not survive the overwrite.
            ClearRangenOnSheet(range);

            var issueKeyIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            var jirapath = ((Excel.Range)activeSheetService.Sheet.Cells[2, 1]).Cells.Hyperlinks[1].Address;

            if (!jirapath[jirapath.Length - 1].ToString().Equals("/")) {
                jirapath += "/";
            }

            jirapath += "browse/" + issue.Key;

            // The names stay empty when the issue lacks those fields, and the lookups later in
            // this method receive the empty strings.
            var projectName = "";
            var issueTypeName = "";
            var sprintKey = metaService.GetSprintFieldKey();
            if (issue.Fields.ContainsKey("project")) {
                projectName = issue.Fields["project"].ViewableContent;
            }
            if (issue.Fields.ContainsKey("issuetype")) {
                issueTypeName = issue.Fields["issuetype"].ViewableContent;
            }
            foreach (var field in issue.Fields) {
                var index = locationService.GetIndexOfColumnByHeader(field.Key);
                if (index != -1) {
                    objectArray[index - 1] = field.Value.ViewableContent;
                    // The issuetype column reads the project field directly, so an issue with an
                    // issuetype must also have a project.
                    if (field.Key.Equals("issuetype")) {
                        dropdown.InsertDropDown(rowNumber, index, issue.Fields["project"].ViewableContent, field.Value.ViewableContent);
                    }
                    else {
                        dropdown.InsertDropDown(rowNumber, index, projectName, issueTypeName);

                    }
                    // The sprint column receives a second dropdown call, with the sprint names for
                    // the project.
                    if (field.Key.Equals(sprintKey)) {
                        dropdown.InsertDropDown(rowNumber, index, agileService.GetSprintNamesForProject(projectName));
                    }
                }

            }
            range.Value = objectArray;

            activeSheetService.Sheet.Hyperlinks.Add(activeSheetService.Sheet.Cells[rowNumber, issueKeyIndex], jirapath, Type.Missing, translate.IssueUtilsOpenInBrowser, issue.Key);

            range.ColumnWidth = formerColumnWidth;
            range.RowHeight = formerRowHeight;

            DisableFieldsForIssue(rowNumber, projectName, issueTypeName, issue.Key);   

            } finally {
                eventsService.AddEventHandlerToSheet();
            }
        }

        /// <summary>
        /// Removes everything an insert may have left on the range. Deleting validation drops the
        /// dropdown lists, and resetting the colour undoes the greying from DisableFieldsForIssue.
        /// </summary>
        public void ClearRangenOnSheet(Excel.Range clearRange) {
            clearRange.ClearComments();
            clearRange.ClearContents();
            clearRange.ClearHyperlinks();
            clearRange.ClearNotes();
            clearRange.ClearOutline();
            clearRange.Validation.Delete();
            clearRange.Interior.ColorIndex = SheetColors.EMPTY_COLOR;
        }

        /// <summary>
        /// Clears issues from sheet from cell >= [idxRow=5, idxCol=0]
        /// Does not add to event queue.
        /// 
        /// </summary>
        public void ClearIssuesFromSheet() {
            eventsService.DisableEventHandlerOnSheet();
            // The range spans rows 5 through the first empty row inclusive. If the first empty row
            // is 7, rows 5 to 7 are cleared across all configured columns.
            var range = activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[5, 1], activeSheetService.Sheet.Cells[locationService.GetFirstEmptyRow(), locationService.ColumnLocationsFromSettings.Count]];
            ClearRangenOnSheet(range);
            eventsService.AddEventHandlerToSheet();
        }

        private void InsertNewIssueOrOverrideOld(Issue issue) {
            // A key not on the sheet gives -1, which InsertIssueToSheet treats as an append.
            InsertIssueToSheet(issue, locationService.GetRowNumberByIssueKey(issue.Key));
        }

        /// <summary>
        /// Inserts only when the key is absent. A row that already exists is left untouched.
        /// </summary>
        public void InsertIssueIfNeeded(Issue issue) {
            var rowNum = locationService.GetRowNumberByIssueKey(issue.Key);
            if (rowNum == -1) {
                InsertIssueToSheet(issue, -1);
            }
        }

        /// <summary>
        /// Builds the set of editable fields from two sources: the create metadata of the matching
        /// issue type and the issue's edit metadata. EnableOrDisableAdditionalFields then adjusts
        /// that set. If the project name does not resolve to a key, nothing is coloured. Errors are
        /// logged and shown but not rethrown, so the insert that called this method carries on.
        /// </summary>
        private void DisableFieldsForIssue(int rowNumber, string projectName, string issueTypeName, string issueKey) {

            try {

                var projectKey = metaService.GetProjectKeyByName(projectName);
                var metaFields = metaService.GetAllFields();

                if (projectKey != null) {

                    HashSet<string> enableFields = new HashSet<string>();
                    var issueTypes = metaService.GetIssueTypesForProjectFromMetaFile(projectKey);
                    // Issue types without fields are skipped, and the first type whose name
                    // matches wins. If none matches, the set starts empty and holds only
                    // edit-metadata keys.
                    foreach (var issueType in issueTypes) {
                        if (issueType.Fields == null) {
                            log.Debug("No fields in issueType: " + issueType.Name);
                            continue;
                        }
                        else {
                            if (issueType.Name == issueTypeName) {
                                enableFields = new HashSet<string>(issueType.Fields.Keys.ToArray());
                                break;
                            }
                        }
                    }

                    var editmeta = metaService.GetEditMetaForIssue(issueKey);

                    foreach (var key in editmeta.Keys) {
                        enableFields.Add(key);
                    }

                    enableFields = EnableOrDisableAdditionalFields(enableFields, projectName);

                    // Any configured column whose header is not in the set is greyed. A column in
                    // the set is still greyed when its schema custom type contains readonlyfield.
                    foreach (var columnLocation in locationService.ColumnLocationsFromSettings.OrderBy(p => p.Value)) {
                        var columnIndex = locationService.GetIndexOfColumnByHeader(columnLocation.Key);
                        if (!enableFields.Contains(columnLocation.Key)) {
                            activeSheetService.Sheet.Cells[rowNumber, columnIndex].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;

                        }
                        else {
                            if (metaFields.ContainsKey(columnLocation.Key)) {
                                // A null custom type counts as not read-only.
                                if (metaFields[columnLocation.Key].Schema.Custom?.Contains("readonlyfield") ?? false) {
                                    activeSheetService.Sheet.Cells[rowNumber, columnIndex].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                log.Error("Error during disabling fields: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show(String.Format(translate.IssueUtilsErrorDuringDisabling, e.Message, "\n\n", e.StackTraceFormatted()));
            }


        }

        /// <summary>
        /// Changes the set passed in and returns that same set. Timetracking brings in both
        /// estimate fields. The sprint field is dropped when the project has no sprints. The epic
        /// link field and issueKey are always added, so the key column is never greyed.
        /// </summary>
        public HashSet<string> EnableOrDisableAdditionalFields(HashSet<string> fields, string projectName) {
            if (fields.Contains("timetracking")) {
                if (!fields.Contains("timeestimate")) fields.Add("timeestimate");
                if (!fields.Contains("timeoriginalestimate")) fields.Add("timeoriginalestimate");
            }
            fields.Remove("parent"); //Main task it is SubTask of
            fields.Remove("issuelinks"); //Jira custom column, can't be updated in simple sheet
            fields.Remove("comment"); //Jira custom column, can't be updated in simple sheet
            fields.Remove("attachment"); //Jira custom column, can't be updated in simple sheet
            fields.Remove("project");
            var sprintKey = metaService.GetSprintFieldKey();
            if(fields.Contains(sprintKey) && !(agileService.GetSprintNamesForProject(projectName).Count > 0)) fields.Remove(sprintKey);
            fields.Add(metaService.GetEpicLinkFieldKey());
            fields.Add("issueKey");
            return fields;
        }

        public void RefreshIssuesOnSheet(List<string> issueKeys) {

            // The dialog runs on its own thread, so it stays shown while this thread does the
            // work. The finally block closes it through BeginInvokeIfRequired.
            var fetchingScreen = new ProgressDialog(translate.IssueUtilsRefreshingSheet, true);
            new Thread(() => fetchingScreen.ShowDialog()).Start();
            try {
                metaService.UpdateMeta();

                // The sheet is cleared only after the fetch returns, so a failed fetch leaves the
                // existing rows in place.
                var issues = GetIssuesFromJira(issueKeys, true);

                ClearIssuesFromSheet();

                // Edit metadata is refreshed before the insert because DisableFieldsForIssue reads
                // it for each row.
                metaService.UpdateEditMetaAndTransitions(issues);
                metaService.RefreshCreateMetaForIssues(issues);
                InsertIssuesToSheet(issues);
            }
            catch (Exception e) {
                log.Error("Unexpected error: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show(e.Message, translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
            }
            
        }
    }
}
