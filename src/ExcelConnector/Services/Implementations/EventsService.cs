/*
 * Reacts to Excel worksheet events on an issue sheet whose row 3 holds a field key per column and
 * whose data starts at row 5. Column positions come from locationService lookups by key. A
 * selection change shows or hides the single-issue ribbon tab, and activating a sheet refreshes
 * the workbook and column caches before replaying that selection logic. An edited row takes one of
 * three paths: a "%" key goes to new-issue coloring, a key with no project or type is grayed out,
 * and any other key is checked cell by cell against that issue's edit metadata.
 */
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Utils;
using ExcelConnector.Utils.Events;
using ExcelConnector.Utils.RibbonActions;
using log4net;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ExcelConnector.Services.Implementations
{
    public partial class EventsService : IEventsService
    {
        /// <summary>
        /// One logger, named after the declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IActiveSheetService activeSheetService;
        private readonly IMetaService metaService;
        private readonly IAgileService agileService;
        private readonly ILocationService locationService;
        public readonly IWorkbookService workbookService;
        /// <summary>
        /// Set to the sheet's used row count on every selection change and sheet activation, and
        /// exposed through the property below.
        /// </summary>
        private int usedRowsAfterSelection = 0;
        public int UsedRowsAfterSelection { get => usedRowsAfterSelection; set => usedRowsAfterSelection = value; }

        /// <summary>
        /// Ninject fills in all five services through this constructor.
        /// </summary>
        [Inject]
        public EventsService(IMetaService metaService, IAgileService agileService, IActiveSheetService activeSheetService, ILocationService locationService, IWorkbookService workbookService)
        {
            this.metaService = metaService;
            this.agileService = agileService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;
            this.workbookService = workbookService;
        }

        /// <summary>
        /// Returns at once on sheets without an "issueKey" header, so other sheets never touch the
        /// issue tab.
        /// </summary>
        public void SelectionChangedEvent(Microsoft.Office.Interop.Excel.Range target)
        {
            if (locationService.GetIndexOfColumnByHeader("issueKey") < 0)
            { 
                return;
            }
            // Recorded before the try, so it is updated even when the tab refresh below fails.
            usedRowsAfterSelection = activeSheetService.Sheet.UsedRange.Rows.Count;
            try
            {
           // Only the top-left row of the selection is read. A numeric cell value cannot bind to
           // string, so it throws and the catch hides the tab.
           string issueKey = activeSheetService.Sheet.Cells[target.Row, locationService.GetIndexOfColumnByHeader("issueKey")].Value;

                // The tab shows only for a single-row selection at row 5 or lower that has a key.
                // Selecting rows 6 to 7, for example, hides it.
                if (!string.IsNullOrEmpty(issueKey) && target.Rows.Count < 2 && target.Row >= 5)
                {
                    // SingleIssueActions is resolved from the container on each call. Initialize
                    // must come before RefreshIssueTab.
                    Ninjector.ninject.Get<SingleIssueActions>().InitializeIssueTab(issueKey, activeSheetService.Sheet.Cells[target.Row, locationService.GetIndexOfColumnByHeader("project")].Value);
                    Ninjector.ninject.Get<SingleIssueActions>().RefreshIssueTab();
                }
                else
                {
                    Ninjector.ninject.Get<SingleIssueActions>().HideIssueTab();
                }
            }
            catch(Exception ex)
            {
                // Any failure ends with the tab hidden, not with a stale issue still shown.
                log.Debug("Cannot refresh single issue ribbon tab.");
                log.ErrorStackTrace(ex);
                Ninjector.ninject.Get<SingleIssueActions>().HideIssueTab();
            }

        }

        /// <summary>
        /// Recolors every row of an edited range. The cells are colored while the sheet's handlers
        /// are detached, and the finally block reattaches them even if a row throws.
        /// </summary>
        private void CellChangeEvent(Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                DisableEventHandlerOnSheet();

                int issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
                int issueTypeColumn = locationService.GetIndexOfColumnByHeader("issuetype");
                int projectColumn = locationService.GetIndexOfColumnByHeader("project");
                int parentColumn = locationService.GetIndexOfColumnByHeader("parent");
                // Rows above 5 are header rows. Rows past the last data row are skipped, so a
                // whole-column edit touches only data rows.
                int firstValidRow = 5;
                int lastValidRow = locationService.GetLastRowNumber();
                foreach (Microsoft.Office.Interop.Excel.Range row in target.Rows)
                {
                    if (row.Row < firstValidRow || row.Row > lastValidRow)
                    {
                        continue;
                    }
                    // Read through GetIssueKey so that a numeric key becomes text rather than
                    // throwing.
                    string issueKey = GetIssueKey(row.Row, issueKeyColumn);
                    string projectName = activeSheetService.Sheet.Cells[row.Row, projectColumn].Value;
                    string issueTypeName = activeSheetService.Sheet.Cells[row.Row, issueTypeColumn].Value;

                    // A row with no key is skipped. It is logged only when the debug switch is on.
                    if (issueKey == null)
                    {
                        if (new DebugController().IsOn())
                        {
                            log.Info("Row " + row.Row + " do not contain issueKey, skipping.");
                        }
                        continue;
                    }
                    else if (issueKey.Equals("%"))
                    {
                        // The row height is written back with its own value before NewIssueEvent
                        // colors the row.
                        SetConstantHeightCells(row, row.RowHeight);
                        Ninjector.ninject.Get<NewIssueEvent>().ColorRow(issueKeyColumn, projectColumn, projectName, issueTypeColumn, issueTypeName, row);
                    }
                    else if (string.IsNullOrEmpty(projectName) && string.IsNullOrEmpty(issueTypeName))
                    {
                        ColorLooseIssueKey(row.Row, issueKeyColumn);
                    }
                    else
                    {
                        ColorExistingIssue(issueKey, projectColumn, projectName, issueTypeColumn, issueTypeName, parentColumn, row);
                    }
                }
            }
            finally
            {
                AddEventHandlerToSheet();
            }
        }

        /// <summary>
        /// The height is dynamic because interop exposes RowHeight as an untyped value.
        /// </summary>
        private void SetConstantHeightCells(Microsoft.Office.Interop.Excel.Range cells, dynamic height)
        {
            cells.RowHeight = height;
        }

        /// <summary>
        /// Checks only the cells of the edited range that lie in this row. Each one gets a changed,
        /// disabled or incorrect color, and the first one that counts also marks the whole row.
        /// </summary>
        private void ColorExistingIssue(string issueKey, int projectColumn, string projectName, int issueTypeColumn, string issueTypeName, int parentColumn, Microsoft.Office.Interop.Excel.Range row)
        {
            // Fetched once per row. AvailableField fetches the same metadata again for each cell.
            Dictionary<string, MetaField> fieldsMeta = GetFieldsForEditIssue(issueKey);
            bool rowChanged = false;
            bool rowChangedColored = false;
            foreach (Microsoft.Office.Interop.Excel.Range column in row.Columns)
            {
                // Columns beyond the configured column count are not part of the issue layout.
                if (column.Column > locationService.ColumnLocationsFromSettings.Count)
                {
                    continue;
                }
                // Assumed true and reset in the final else, so only cells handled by one of the
                // branches mark the row.
                rowChanged = true;
                string columnKey = activeSheetService.Sheet.Cells[3, column.Column].Value;
                // A cell is editable only if its color index is not 15, it is not the issuetype,
                // project or parent column, and AvailableField allows its key.
                var isEditableCell = activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex != 15 && column.Column != issueTypeColumn && column.Column != projectColumn && column.Column != parentColumn && AvailableField(issueKey, columnKey, projectName);
                if (isEditableCell)
                {
                    // The two estimate columns share the "timetracking" metadata entry and have no
                    // entries of their own.
                    if (columnKey.Equals("timeoriginalestimate") || columnKey.Equals("timeestimate"))
                    {
                        if (!fieldsMeta.ContainsKey("timetracking"))
                        {
                            activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
                        }
                        else
                        {
                            activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.CELL_CHANGED_COLOR;
                        }
                    }
                    else if (!fieldsMeta.ContainsKey(columnKey))
                    {
                        log.Error("ColumnKey - " + columnKey + " is not available in fields metadata");
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
                    }
                    else
                    {
                        MetaField metaField = GetFieldMeta(columnKey, fieldsMeta);
                        // For multi-select, checkbox and version custom fields, the choice is
                        // toggled before the cell is marked changed.
                        if (metaField.Schema.Custom != null && (metaField.Schema.Custom.Contains("multiselect") || metaField.Schema.Custom.Contains("multicheckboxes") || metaField.Schema.Custom.Contains("multiversion")))
                        {
                            Ninjector.ninject.Get<MultipleSelectEvent>().AppendOrRemoveChoice(row.Row, column.Column);
                        }
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.CELL_CHANGED_COLOR;
                    }
                }
                else if (column.Column == projectColumn)
                {
                    // A project must be non-empty and appear among the project names from the meta
                    // file, or the cell is marked incorrect.
                    string value = activeSheetService.Sheet.Cells[row.Row, column.Column].Value;
                    List<string> availableProjects = metaService.GetProjectsNamesFromMetaFile();
                    if ((value == null || value.Equals("")) || !availableProjects.Contains(value))
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR;
                    }
                    else
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.CELL_CHANGED_COLOR;
                    }
                }
                else if (column.Column == issueTypeColumn)
                {
                    string value = activeSheetService.Sheet.Cells[row.Row, column.Column].Value;

                    // The type is looked up in the project resolved from the row's project name.
                    // If that lookup finds nothing, the cell is marked incorrect.
                    if ((value == null || value.Equals("")) || metaService.GetIssueTypeByName(metaService.GetProjectKeyByName(projectName), issueTypeName) == null)
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR;
                    }
                    else
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.CELL_CHANGED_COLOR;
                    }
                }
                else if (column.Column == parentColumn)
                {
                    string value = activeSheetService.Sheet.Cells[row.Row, column.Column].Value;

                    // A parent is required only when the row's type is exactly "Sub-task". An
                    // empty parent on any other type is still colored as changed.
                    if ((value == null || value.Equals(string.Empty)) && "Sub-task".Equals(issueTypeName))
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.INCORRECT_VALUE_COLOR;
                    }
                    else
                    {
                        activeSheetService.Sheet.Cells[row.Row, column.Column].Interior.ColorIndex = SheetColors.CELL_CHANGED_COLOR;
                    }
                }
                else
                {
                    rowChanged = false;
                }
                // The flag makes the whole row be marked at most once per call, on the first cell
                // that counts.
                if (rowChanged && !rowChangedColored)
                {
                    ColorRowAsChanged(row.Row);
                    rowChangedColored = true;
                }
            }
        }

        /// <summary>
        /// Visits the configured columns in position order. It recolors only cells whose color
        /// index is 2 or -4142, plus the issueKey cell in every case, so changed, disabled and
        /// incorrect colors set earlier are kept.
        /// </summary>
        private void ColorRowAsChanged(int rowIndex)
        {
            foreach (KeyValuePair<string, int> columnPair in locationService.ColumnLocationsFromSettings.OrderBy(p => p.Value))
            {
                if (activeSheetService.Sheet.Cells[rowIndex, columnPair.Value].Interior.ColorIndex == 2 || activeSheetService.Sheet.Cells[rowIndex, columnPair.Value].Interior.ColorIndex == -4142 || columnPair.Key.Equals("issueKey"))
                {
                    activeSheetService.Sheet.Cells[rowIndex, columnPair.Value].Interior.ColorIndex = SheetColors.ROW_CHANGED_COLOR;
                }
            }
        }

        /// <summary>
        /// Returns null when the key, or "timetracking" for the estimate columns, is absent,
        /// because TryGetValue leaves metaField at its default.
        /// </summary>
        private MetaField GetFieldMeta(string columnKey, Dictionary<string, MetaField> fields)
        {
            MetaField metaField;
            if (columnKey.Equals("timeoriginalestimate") || columnKey.Equals("timeestimate"))
            {
                fields.TryGetValue("timetracking", out metaField);
            }
            else
            {
                fields.TryGetValue(columnKey, out metaField);
            }
            return metaField;
        }

        private Dictionary<string, MetaField> GetFieldsForEditIssue(string issueKey)
        {
            Dictionary<string, MetaField> fieldEdit = metaService.GetEditMetaForIssue(issueKey);
            // Missing metadata becomes an empty dictionary, so callers need no null check and
            // every field counts as unavailable.
            fieldEdit = fieldEdit == null ? new Dictionary<string, MetaField>() : fieldEdit;

            return fieldEdit;
        }

        /// <summary>
        /// The sprint check comes first: the sprint column is refused when the project has no
        /// sprint names, even if the edit metadata lists it.
        /// </summary>
        private bool AvailableField(string issueKey, string columnKey, string projectName)
        {
            Dictionary<string, MetaField> fieldEdit = GetFieldsForEditIssue(issueKey);
            if (columnKey.Equals(metaService.GetSprintFieldKey()) && agileService.GetSprintNamesForProject(projectName).Count == 0)
            {
                return false;
            }
            // Attachments, links and comments are never edited in place, whatever the metadata
            // says.
            if (columnKey.Equals("attachment") || columnKey.Equals("issuelinks") || columnKey.Equals("comment"))
            {
                return false;
            }
            if (columnKey.Equals("timeestimate") || columnKey.Equals("timeoriginalestimate"))
            {
                return fieldEdit.Keys.Contains("timetracking");
            }
            return fieldEdit.Keys.Contains(columnKey);
        }

        /// <summary>
        /// A text key is returned as is. A numeric key such as 123 fails the dynamic-to-string
        /// binding, and the fallback returns "123".
        /// </summary>
        private string GetIssueKey(int rowIndex, int issueKeyColumn)
        {
            try
            {
                return activeSheetService.Sheet.Cells[rowIndex, issueKeyColumn].Value;

            }catch(Exception)
            {
                return Convert.ToString(activeSheetService.Sheet.Cells[rowIndex, issueKeyColumn].Value);
            }
        }

        /// <summary>
        /// Column locations are refreshed before SelectionChangedEvent runs, so its header lookups
        /// use the newly activated sheet.
        /// </summary>
        public void SheetActivated(object activatedSheet)
        {
            usedRowsAfterSelection = activeSheetService.Sheet.UsedRange.Rows.Count;
            workbookService.RefreshCurrentWorkbooks();
            // The cast yields null when the activated sheet is not a Worksheet.
            workbookService.RefreshJiraRibbonLoginState(activatedSheet as Microsoft.Office.Interop.Excel.Worksheet);
            locationService.RefreshAndGetColumnLocations();
            SelectionChangedEvent(Globals.ThisAddIn.Application.ActiveCell);
        }

        public void SheetBeforeDelete(object sheet)
        {
            // A non-Worksheet sheet is passed as null through the cast.
            workbookService.DeleteWorkSheetFromCache(sheet as Microsoft.Office.Interop.Excel.Worksheet);
        }

        /// <summary>
        /// Only the top-left cell's column and row are checked. A multi-cell Value is an array that
        /// never equals "Sub-task", so such an edit clears the parent.
        /// </summary>
        public void IssueTypeChanged(Microsoft.Office.Interop.Excel.Range target)
        {
            if (target.Column != locationService.GetIndexOfColumnByHeader("issuetype"))
            {
                return;
            }
            var rowIndex = target.Row;
            var parentColumnIndex = locationService.GetIndexOfColumnByHeader("parent");
            if ("Sub-task".Equals(target.Value))
            {
                // Cells is read from the application, so the parent cell is taken from the active
                // sheet.
                Globals.ThisAddIn.Application.Cells[rowIndex, parentColumnIndex].Interior.ColorIndex = SheetColors.REQUIRED_ISSUE_COLOR; ;
            }
            else
            {
                // For any other type, the parent value is cleared.
                Globals.ThisAddIn.Application.Cells[rowIndex, parentColumnIndex].Value = string.Empty;
            }
        }

        private void ColorLooseIssueKey(int row, int issueKeyColumn)
        {
            // The configured columns of the row are grayed out first. The key cell is then
            // recolored, and that order lets it stand out as the only changed cell.
            activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[row, 1], activeSheetService.Sheet.Cells[row, locationService.ColumnLocationsFromSettings.Count]].Interior.ColorIndex = SheetColors.DISABLED_CELL_COLOR;
            activeSheetService.Sheet.Cells[row, issueKeyColumn].Interior.ColorIndex = SheetColors.ROW_CHANGED_COLOR;
        }

        /// <summary>
        /// The column's field key is read from row 3. Setting Cancel stops Excel's default in-cell
        /// editing, so the double-click opens comments instead.
        /// </summary>
        public void CommentsDoubleClickEvent(Microsoft.Office.Interop.Excel.Range Target, ref bool Cancel)
        {
            string name = activeSheetService.Sheet.Cells[3, Target.Column].Value;
            if ("comment".Equals(name))
            {
                Ninjector.ninject.Get<SingleIssueActions>().InitComments();
                Cancel = true;
            }
        }

    }
}
