/*
 * Colors a new-issue row of the active Excel sheet by whether its project and issue type are
 * valid, and attaches dropdowns built from create metadata. ColorRow is the entry point. An empty
 * or unknown project grays out the row. A known project goes to ColorForExistingProject, which
 * checks the issue type. A valid type leads to ColorForExistingIssueType, which loads the
 * create-meta fields once, refreshes multi-select cells and then has ColorRemainingFields color
 * every configured column. Dropdowns and MultipleSelectEvent come from the global Ninject kernel
 * on each call rather than through the constructor.
 */
using ExcelConnector.Api;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Models;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services;
using ExcelConnector.Services.Interfaces;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace ExcelConnector.Utils.Events
{
    public class NewIssueEvent
    {
        private readonly IMetaService metaService;
        private readonly IApiFacade apiFacade;
        private readonly IAgileService agileService;
        private readonly ILocationService locationService;
        private readonly IActiveSheetService activeSheetService;
        private readonly IColumnService columnService;
        private readonly IUserFieldMetaData userFieldMetaData;

        [Inject]
        public NewIssueEvent(IActiveSheetService activeSheetService, IApiFacade apiFacade, IMetaService metaService, IAgileService agileService, ILocationService locationService, IColumnService columnService, IUserFieldMetaData userFieldMetaData)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.agileService = agileService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;
            this.columnService = columnService;
            this.userFieldMetaData = userFieldMetaData;
        }

        /// <summary>
        /// The project cell is colored last in every branch, so its color overrides the gray that
        /// GrayOutRow paints across the row. An empty project gets the required color to show it
        /// must be filled; a name missing from the meta file gets the incorrect-value color.
        /// </summary>
        public void ColorRow(int issueKeyColumn, int projectColumn, string projectName, int issueTypeColumn, string issueTypeName, Range row)
        {
            if (string.IsNullOrEmpty(projectName))
            {
                GrayOutRow(row.Row, issueKeyColumn);
                activeSheetService.Sheet.Cells[row.Row, projectColumn].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
            }
            else
            {
                if (IsProjectCorrect(projectName))
                {
                    ColorForExistingProject(issueKeyColumn, projectName, issueTypeColumn, issueTypeName, row);
                    activeSheetService.Sheet.Cells[row.Row, projectColumn].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
                }
                else
                {
                    GrayOutRow(row.Row, issueKeyColumn);
                    activeSheetService.Sheet.Cells[row.Row, projectColumn].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR;
                }
            }
        }

        private void GrayOutRow(int row, int issueKeyColumn)
        {
            // Fills columns 1 through locationService.FindLastColumn(3) with the disabled color.
            // The issue key cell is then recolored, so it keeps the new-issue color after the
            // fill.
            activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[row, 1], activeSheetService.Sheet.Cells[row, locationService.FindLastColumn(3)]].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
            activeSheetService.Sheet.Cells[row, issueKeyColumn].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
        }

        private void ColorForExistingProject(int issueKeyColumn, string projectName, int issueTypeColumn, string issueTypeName, Range row)
        {
            var dropdowns = Constants.Ninjector.ninject.Get<Dropdowns>();
            // An empty issue type is only flagged as required; no field coloring happens until a
            // type is chosen.
            if (string.IsNullOrEmpty(issueTypeName))
            {
                activeSheetService.Sheet.Cells[row.Row, issueTypeColumn].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
            }
            else
            {
                if (IsIssueTypeCorrect(projectName, issueTypeName))
                {
                    ColorForExistingIssueType(issueKeyColumn, projectName, issueTypeColumn, issueTypeName, row);
                    // Recolors the cell at issueTypeColumn after field coloring, because
                    // ColorRemainingFields colors the settings location of "issuetype", which may
                    // not be this column.
                    activeSheetService.Sheet.Cells[row.Row, issueTypeColumn].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
                }
                else
                {
                    activeSheetService.Sheet.Cells[row.Row, issueTypeColumn].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR;
                }
            }
            // Runs whether the issue type was empty, valid or invalid, so the user can always pick
            // from the project's types.
            dropdowns.InsertIssueTypeDropdown(row.Row, issueTypeColumn, projectName);
        }

        private void ColorForExistingIssueType(int issueKeyColumn, string projectName, int issueTypeColumn, string issueTypeName, Range row)
        {
            // Loaded once here and passed down to ColorRemainingFields, so the metadata is fetched
            // one time per row.
            var fields = metaService.GetCreateMetaFields(projectName, issueTypeName);

            foreach (Range column in row.Columns)
            {
                // Row 3 holds the field keys that name each column, so the key is read from there
                // for every cell of the row; a null key yields no field metadata.
                string key = activeSheetService.Sheet.Cells[3, column.Column].Value;
                var fieldMeta = key == null ? null : GetFieldMeta(key, fields);
                // Only custom fields have Schema.Custom set, so system fields are skipped. Each
                // multiselect or multicheckboxes cell is handed to AppendOrRemoveChoice to update
                // its selected values.
                if (fieldMeta != null && fieldMeta.Schema.Custom != null && (fieldMeta.Schema.Custom.Contains("multiselect") || fieldMeta.Schema.Custom.Contains("multicheckboxes")))
                {
                    var multiSelectEvent = Constants.Ninjector.ninject.Get<MultipleSelectEvent>();
                    multiSelectEvent.AppendOrRemoveChoice(row.Row, column.Column);
                }
            }

            ColorRemainingFields(issueKeyColumn, projectName, issueTypeColumn, issueTypeName, row.Row, fields);
        }

        private void ColorRemainingFields(int issueKeyColumn, string projectName, int issueTypeColumn, string issueTypeName, int row, Dictionary<string, MetaField> fields)
        {
            // Sorting by column index walks the configured columns from left to right. The
            // disabled-field check comes before the switch, so those keys never reach the reporter
            // or dropdown handling.
            foreach (var columnPair in locationService.ColumnLocationsFromSettings.OrderBy(p => p.Value))
            {
                var column = columnPair.Value;

                if (IsDisabledField(columnPair.Key))
                {
                    activeSheetService.Sheet.Cells[row, column].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
                    continue;
                }

                switch (columnPair.Key)
                {
                    case "reporter":
                        // The reporter is filled only when the cell is empty, so a value the user
                        // typed is kept. Cloud gets the user's display name; other platforms get
                        // the user name.
                        if (string.IsNullOrEmpty(activeSheetService.Sheet.Cells[row, column].Value))
                        {
                            var user = apiFacade.GetLoggedInUser();
                            activeSheetService.Sheet.Cells[row, column].Value = ServerInfo.isCloudPlatform() ? userFieldMetaData.GetDisplayNameByUser(user) : user.Name;
                        }
                        // Colors the column found by the "reporter" header, which can differ from
                        // the settings column written above.
                        var authorColumn = locationService.GetIndexOfColumnByHeader("reporter");
                        activeSheetService.Sheet.Cells[row, authorColumn].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
                        continue;
                    case "issueKey":
                        // Uses the issueKeyColumn argument rather than the settings column.
                        activeSheetService.Sheet.Cells[row, issueKeyColumn].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
                        continue;
                    case "issuetype":
                    case "project":
                        // Project and issue type are always required, so they get the same
                        // coloring and visibility call as required fields in
                        // ColorCellAndInsertDropdown.
                        activeSheetService.Sheet.Cells[row, column].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
                        columnService.ToggleColumnVisibility(column, true);
                        continue;
                    default:
                        var field = GetFieldMeta(columnPair.Key, fields);
                        if (field != null)
                        {
                            ColorCellAndInsertDropdown(field, row, column, columnPair.Key, issueTypeColumn, projectName);
                            continue;
                        }
                        // The column's field is not in the create metadata for this project and
                        // issue type, so the cell is disabled and gets no dropdown.
                        activeSheetService.Sheet.Cells[row, column].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
                        continue;
                }
            }
        }

        private void ColorCellAndInsertDropdown(MetaField fieldMeta, int row, int column, string columnKey, int issueTypeColumn, string projectName)
        {
            // Required fields get the required color and the visibility call; optional fields get
            // the new-issue color. A dropdown is inserted in both cases.
            if (fieldMeta.Required)
            {
                activeSheetService.Sheet.Cells[row, column].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR;
                columnService.ToggleColumnVisibility(column, true);
            }
            else
            {
                activeSheetService.Sheet.Cells[row, column].Interior.ColorIndex = SheetColors.NEW_ISSUE_COLOR;
            }
            InsertDropdownToCell(fieldMeta, row, column, columnKey, issueTypeColumn, projectName);
        }

        private bool IsProjectCorrect(string projectName)
        {
            var projectsNames = metaService.GetProjectsNamesFromMetaFile();
            return projectsNames.Contains(projectName);
        }

        private bool IsIssueTypeCorrect(string projectName, string issueTypeName)
        {
            // The project name is first turned into its key, and the issue type is looked up by
            // name under that key. A null result means the type does not exist for the project.
            var issueType = metaService.GetIssueTypeByName(metaService.GetProjectKeyByName(projectName), issueTypeName);
            return issueType != null;
        }

        private bool IsDisabledField(string fieldKey)
        {
            // Issue links, comments and attachments are always disabled on a new row.
            return fieldKey.Equals("issuelinks") || fieldKey.Equals("comment") || fieldKey.Equals("attachment");
        }

        private MetaField GetFieldMeta(string columnKey, Dictionary<string, MetaField> fields)
        {
            MetaField fieldMeta;
            // Both estimate columns share the single "timetracking" meta entry. For example,
            // "timeestimate" counts as required exactly when timetracking is required. A missing
            // key leaves fieldMeta null through TryGetValue, and callers treat null as "no such
            // field".
            if (columnKey.Equals("timeoriginalestimate") || columnKey.Equals("timeestimate"))
                fields.TryGetValue("timetracking", out fieldMeta);
            else
                fields.TryGetValue(columnKey, out fieldMeta);
            return fieldMeta;
        }

        private void InsertDropdownToCell(MetaField fieldMeta, int row, int column, string columnKey, int issueTypeColumn, string projectName)
        {
            var dropDowns = Constants.Ninjector.ninject.Get<Dropdowns>();
            string sprintFieldKey = metaService.GetSprintFieldKey();

            // The sprint key is checked first, so the sprint column lists the project's sprint
            // names from the agile service instead of metadata allowed values.
            if (columnKey.Equals(sprintFieldKey))
            {
                dropDowns.InsertDropDown(row, column, agileService.GetSprintNamesForProject(projectName));
            }
            else if (columnKey.Equals("issuetype"))
            {
                // Targets issueTypeColumn rather than column, matching the issue type dropdown
                // inserted in ColorForExistingProject.
                dropDowns.InsertIssueTypeDropdown(row, issueTypeColumn, projectName);
            }
            else if (ServerInfo.isCloudPlatform() && fieldMeta.Schema.Type.Equals("user"))
            {
                // On cloud, user fields get a user dropdown scoped to the project instead of a
                // static list.
                dropDowns.InsertUserDropDown(row, column, projectName);
            }
            else
            {
                // All other fields get their metadata allowed values, copied into a new list.
                dropDowns.InsertDropDown(row, column, new List<string>(fieldMeta.GetAllowedValues()));
            }
        }
    }
}
