/*
 * Keeps a worksheet's column layout in step with issue-tracker field metadata: row 3 holds each
 * column's field key and row 4 its display name. InsertColumnsToSheet builds the key-to-name map
 * from project and issue metadata, writes the header rows either in the sheet's current order or
 * in the order stored in settings, then formats the sheet and applies saved visibility. Column
 * positions are resolved through the location service, which reads row 3 to find headers and the
 * last used column. Changes to the sheet are made with the sheet event handler switched off and
 * switched back on afterwards. Column visibility is persisted as a JSON object of key to bool in
 * application settings.
 */
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Metas;
using ExcelConnector.Properties;
using ExcelConnector.REST.Models;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ExcelConnector.Services.Implementations
{
    public class ColumnService : IColumnService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IActiveSheetService activeSheetService;

        private readonly IMetaService metaService;

        private readonly ILocationService locationService;

        private readonly IEventsService eventsService;

        /// <summary>
        /// Ninject calls this constructor and supplies all four services.
        /// </summary>
        [Ninject.Inject]
        public ColumnService(IActiveSheetService activeSheetService, IMetaService metaService, ILocationService locationService, IEventsService eventsService)
        {
            this.metaService = metaService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;
            this.eventsService = eventsService;
        }

        /// <summary>
        /// Looks the column up by header and sets its Hidden flag to the inverse of isVisible; a
        /// COMException from Excel is only logged at debug level.
        /// </summary>
        public void ToggleColumnVisibility(string header, bool isVisible)
        {
            try
            {
                Range column = (Range)activeSheetService.Sheet.Columns[locationService.GetIndexOfColumnByHeader(header)];
                column.EntireColumn.Hidden = !isVisible;
            }
            catch (COMException)
            {
                log.Debug("Column no longer exists: " + header);
            }
        }

        /// <summary>
        /// Same as the header overload, but also swallows KeyNotFoundException, so
        /// SetVisibilityFromSettings can pass keys saved from another sheet without stopping the
        /// loop.
        /// </summary>
        public void ToggleColumnVisibilityByKey(string key, bool isVisible)
        {
            try
            {
                Range column = (Range)activeSheetService.Sheet.Columns[locationService.GetIndexOfColumnByHeader(key)];
                column.EntireColumn.Hidden = !isVisible;
            }
            catch (COMException)
            {
                log.Debug("Column no longer exists: " + key);
            }
            catch (KeyNotFoundException)
            {
                log.Debug("Column may not be on this sheet: " + key);
            }
        }

        /// <summary>
        /// Flips the current Hidden state rather than setting it, and autofits the column only when
        /// the flip has made it visible.
        /// </summary>
        public void ToggleColumnVisibility(string key)
        {
            try
            {
                Range column = (Range)activeSheetService.Sheet.Columns[locationService.GetIndexOfColumnByHeader(key)];
                var range = column.EntireColumn;
                range.Hidden = !column.EntireColumn.Hidden;

                if (!column.EntireColumn.Hidden)
                {
                    column.AutoFit();
                }
            }
            catch (COMException)
            {
                log.Warn("Column no longer exists: " + key);
            }
        }

        /// <summary>
        /// Has no try/catch, so an invalid index surfaces as an exception to the caller.
        /// </summary>
        public void ToggleColumnVisibility(int columnIndex, bool isVisible)
        {
            Range column = (Range)activeSheetService.Sheet.Columns[columnIndex];
            column.EntireColumn.Hidden = !isVisible;
        }

        /// <summary>
        /// Hides every listed column; an unknown header is not caught, so one bad entry stops the
        /// loop and leaves the later columns unchanged.
        /// </summary>
        public void HideColumns(string[] columns)
        {
            foreach (var header in columns)
            {
                Range column = (Range)activeSheetService.Sheet.Columns[locationService.GetIndexOfColumnByHeader(header)];
                column.EntireColumn.Hidden = true;
            }
        }

        /// <summary>
        /// Reads columns 1 through the last column found on row 3, pairing each column's hidden
        /// state with the texts of row 4 and row 3. The list is in sheet order, so list index i is
        /// sheet column i + 1.
        /// </summary>
        public List<Column> GetColumnsData()
        {
            List<Column> columnsData = new List<Column>();
            int lastColumn = locationService.FindLastColumn(3);
            for (int i = 1; i <= lastColumn; i++)
            {
                Range column = (Range)activeSheetService.Sheet.Columns[i];
                columnsData.Add(new Column(!column.EntireColumn.Hidden,
                    activeSheetService.Sheet.Cells[4, i].Text,
                    activeSheetService.Sheet.Cells[3, i].Text));
            }
            return columnsData;
        }

        /// <summary>
        /// Names of the columns that GetColumnsData reports as not visible, in sheet order.
        /// </summary>
        public string[] GetHiddenColumns()
        {
            List<string> hiddenColumns = new List<string>();
            foreach (var column in GetColumnsData())
            {
                if (!column.IsVisible)
                {
                    hiddenColumns.Add(column.Name);
                }
            }
            return hiddenColumns.ToArray();
        }

        private void HideRow(int rowNumber)
        {
            Range row = (Range)activeSheetService.Sheet.Rows[rowNumber];
            row.EntireRow.Hidden = true;
        }

        /// <summary>
        /// Rebuilds header rows 3 and 4 from metadata; oldColumns keeps the order already on the
        /// sheet, otherwise the order saved in settings is used.
        /// </summary>
        public void InsertColumnsToSheet(List<Issue> issues, HashSet<string> projectsInIssues, bool oldColumns)
        {
            // Writing cells below would otherwise fire the sheet's change handlers; it is re-added
            // only at the very end of this method.
            eventsService.DisableEventHandlerOnSheet();
            Dictionary<string, string> columnLocation = new Dictionary<string, string>();

            // Fields offered by the issue types of each project come first; when a key repeats,
            // the first name seen is kept.
            Dictionary<string, MetaField> metaFields = metaService.GetAllFields();
            foreach (var projectName in projectsInIssues)
            {
                var project = metaService.GetProjectMetaByName(projectName);
                if (project != null && project.IssueTypes != null)
                {
                    foreach (var issuetype in project.IssueTypes)
                    {
                        if (issuetype.Fields != null)
                        {
                            foreach (KeyValuePair<string, MetaField> field in issuetype.Fields)
                            {
                                if (!columnLocation.ContainsKey(field.Key))
                                {
                                    columnLocation.Add(field.Key, field.Value.Name);
                                }
                            }
                        }
                        else
                        {
                            log.Debug("No fields in issueType: " + issuetype.Name);
                        }
                    }
                }
            }
            
            // A timetracking field brings in the three separate time columns, named from the
            // global field list.
            if (columnLocation.ContainsKey("timetracking"))
            {
                if (!columnLocation.ContainsKey("timeestimate")) columnLocation.Add("timeestimate", metaFields["timeestimate"].Name);
                if (!columnLocation.ContainsKey("timeoriginalestimate")) columnLocation.Add("timeoriginalestimate", metaFields["timeoriginalestimate"].Name);
                if (!columnLocation.ContainsKey("timespent")) columnLocation.Add("timespent", metaFields["timespent"].Name);
            }

            // Fields present on the issues themselves are added last; their names come from the
            // dictionary indexer on metaFields, so each of these keys must exist in GetAllFields.
            foreach (var issue in issues)
            {
                foreach (KeyValuePair<string, MetaField> field in issue.Editmeta.Fields)
                {
                    if (!columnLocation.ContainsKey(field.Key))
                    {
                        columnLocation.Add(field.Key, metaFields[field.Key].Name);
                    }
                }
                foreach (KeyValuePair<string, Models.Issues.Fields.Field> field in issue.Fields)
                {
                    if (!columnLocation.ContainsKey(field.Key))
                    {
                        columnLocation.Add(field.Key, metaFields[field.Key].Name);
                    }
                }
            }
            // Columns that have a stored position take columns 1..Count, so any other columns
            // start right after them; with three stored columns they start at column 4.
            int startIndexForNonOrderedColumns = locationService.ColumnLocationsFromSettings.Count + 1;
            try
            {
                if (oldColumns)
                {
                    // Reads the current row 3 layout before ClearColumns wipes it, so the old
                    // order can be replayed.
                    var columnLocationsFromSheet = locationService.RefreshAndGetColumnLocations();
                    locationService.ClearColumns();
                    int index = 1;
                    bool keyFieldAdded = false;
                    // Replays the old order, skipping keys that no longer have metadata and
                    // closing the gaps. Example: old layout summary, issueKey, foo with map
                    // {summary, status} gives summary in column 1 and Key in column 2; foo is
                    // dropped and status is written after them.
                    foreach (KeyValuePair<string, int> pair in columnLocationsFromSheet)
                    {
                        if (columnLocation.ContainsKey(pair.Key))
                        {
                            activeSheetService.Sheet.Cells[4, index].Value = columnLocation[pair.Key];
                            activeSheetService.Sheet.Cells[3, index].Value = pair.Key;
                            // Removing the written key keeps the loop below from writing the same
                            // column twice.
                            columnLocation.Remove(pair.Key);
                            index++;
                        }
                        if (pair.Key == "issueKey")
                        {
                            activeSheetService.Sheet.Cells[4, index].Value = "Key";
                            activeSheetService.Sheet.Cells[3, index].Value = "issueKey";
                            index++;
                            keyFieldAdded = true;
                        }
                    }
                    // Remaining keys get their order from the location service before being
                    // appended.
                    columnLocation = locationService.SetColumnsOrder(columnLocation);
                    foreach (KeyValuePair<string, string> pair in columnLocation)
                    {
                        // These keys never get a column of their own.
                        if (pair.Key == "aggregatetimespent" || pair.Key == "thumbnail" ||
                            pair.Key == "aggregatetimeoriginalestimate" || pair.Key == "timetracking" ||
                            pair.Key == "aggregatetimeestimate" || pair.Key == "aggregateprogress" ||
                            pair.Key == "worklog" || pair.Key == "lastViewed" || pair.Key == "issuekey")
                        {
                            continue;
                        }
                        activeSheetService.Sheet.Cells[4, index].Value = pair.Value;
                        activeSheetService.Sheet.Cells[3, index].Value = pair.Key;
                        index++;
                    }
                    // When the old sheet had no issueKey column, Key is appended after all other
                    // columns.
                    if (!keyFieldAdded)
                    {
                        activeSheetService.Sheet.Cells[4, index].Value = "Key";
                        activeSheetService.Sheet.Cells[3, index].Value = "issueKey";
                    }
                }
                else
                {
                    // Each key with a stored position is written at exactly that column, in
                    // ascending position order.
                    foreach (KeyValuePair<string, int> pair in locationService.ColumnLocationsFromSettings.OrderBy(p => p.Value))
                    {
                        if (columnLocation.ContainsKey(pair.Key))
                        {
                            activeSheetService.Sheet.Cells[4, pair.Value].Value = columnLocation[pair.Key];
                            activeSheetService.Sheet.Cells[3, pair.Value].Value = pair.Key;
                            columnLocation.Remove(pair.Key);
                        }
                        else if (pair.Key == "issueKey")
                        {
                            activeSheetService.Sheet.Cells[4, pair.Value].Value = "Key";
                            activeSheetService.Sheet.Cells[3, pair.Value].Value = "issueKey";
                        }
                    }

                    // With no stored positions at all, Key takes column 1 and the other columns
                    // start at column 2.
                    if (startIndexForNonOrderedColumns == 1)
                    {
                        activeSheetService.Sheet.Cells[4, startIndexForNonOrderedColumns].Value = "Key";
                        activeSheetService.Sheet.Cells[3, startIndexForNonOrderedColumns].Value = "issueKey";
                        startIndexForNonOrderedColumns++;
                    }
                    columnLocation = locationService.SetColumnsOrder(columnLocation);
                    // Same exclusions as in the old-order branch; the remaining columns fill
                    // positions from startIndexForNonOrderedColumns onwards.
                    foreach (KeyValuePair<string, string> pair in columnLocation)
                    {
                        if (pair.Key == "aggregatetimespent" || pair.Key == "thumbnail" ||
                            pair.Key == "aggregatetimeoriginalestimate" || pair.Key == "timetracking" ||
                            pair.Key == "aggregatetimeestimate" || pair.Key == "aggregateprogress" ||
                            pair.Key == "worklog" || pair.Key == "lastViewed" || pair.Key == "issuekey")
                        {
                            continue;
                        }
                        activeSheetService.Sheet.Cells[4, startIndexForNonOrderedColumns].Value = pair.Value;
                        activeSheetService.Sheet.Cells[3, startIndexForNonOrderedColumns].Value = pair.Key;
                        startIndexForNonOrderedColumns++;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Cannot render Jira worksheet in this file due to column count limit. Please make sure you are using Excel Connector in .xlsx file: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show(new Form() {TopMost = true}, translate.ColumnProviderRenderError, translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            ((Range)activeSheetService.Sheet.Rows[4]).Font.Bold = true;
            // Row 3 holds the field keys used for lookups, so it is kept on the sheet but hidden.
            HideRow(3);
            if (Settings.Default != null && Settings.Default.AutoFitColumns)
            {
                activeSheetService.Sheet.Cells.Columns.AutoFit();
            }
            locationService.RefreshAndGetColumnLocations();
            // SplitRow = 4 with FreezePanes keeps rows 1–4, including both header rows, in view
            // while scrolling.
            activeSheetService.Sheet.Application.ActiveWindow.SplitRow = 4;
            activeSheetService.Sheet.Application.ActiveWindow.FreezePanes = true;

            // This is true whenever settings hold any stored positions; in the fresh-layout branch
            // it is always true, since an empty settings list bumps the index to 2.
            if (startIndexForNonOrderedColumns > 1)
            {
                Globals.Ribbons.ExcelConnectorRibbon.ShowColumnDepentantPanels();
                GetOrInitColumnVisibilitySettings();
                SetVisibilityFromSettings();
            }
            // Runs after all layout and visibility changes so the remembered column numbers match
            // the final sheet.
            locationService.RememberColumnNumbersFromSheet();
            eventsService.AddEventHandlerToSheet();
        }

        /// <summary>
        /// Returns the values of the given row for columns 1..last column of row 3, stored at array
        /// index i - 1.
        /// </summary>
        public string[] GetColumnNamesFromJiraSheet(int headerRowIndex)
        {
            var lastColumn = locationService.FindLastColumn(3);
            var columnNames = new string[lastColumn];
            for (int i = 1; i <= lastColumn; i++)
            {
                columnNames[i - 1] = activeSheetService.Sheet.Cells[headerRowIndex, i].Value;
            }

            return columnNames;
        }

        /// <summary>
        /// Swaps the selected column with the nearest visible column on the chosen side, skipping
        /// hidden columns, then saves the resulting order to settings.
        /// </summary>
        public void MoveColumn(bool moveRight)
        {
            eventsService.DisableEventHandlerOnSheet();
            // The finally re-adds the sheet event handler even when a move or the save throws.
            try
            {
            Range currentSelection = activeSheetService.Sheet.Application.Selection;
            if (currentSelection.Columns.Count == 1)
            {
                if (moveRight) 
                {
                    // The last column cannot move right; column 1 cannot move left (checked
                    // below).
                    if (currentSelection.Column >= 1 && currentSelection.Column < locationService.FindLastColumn(3))
                    {
                        List<Column> columndata = GetColumnsData();
                        // columndata is zero-based, so columndata[i + 1] is sheet column i + 2.
                        // Example: selected column 3 with column 4 hidden and column 5 visible: i
                        // = 2 skips column 4, i = 3 finds column 5, and columns 5 and 3 are
                        // swapped.
                        for (int i = (currentSelection.Column - 1); i < (locationService.FindLastColumn(3) - 1); i++)
                        {
                            if(columndata[i + 1].IsVisible == true)
                            {
                                SwitchColumns(i + 2, currentSelection.Column);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (currentSelection.Column > 1 && currentSelection.Column <= locationService.FindLastColumn(3))
                    {
                        List<Column> columndata = GetColumnsData();
                        // Walks left: columndata[i - 1] is sheet column i. Example: selected
                        // column 5 with column 4 visible: i = 4 matches at once and columns 4 and
                        // 5 are swapped.
                        for (int i = (currentSelection.Column - 1); i >= 1; i--)
                        {
                            if(columndata[i - 1].IsVisible == true)
                            { 
                                SwitchColumns(i, currentSelection.Column);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(translate.ColumnProviderSelectOne);
            }
            // The order is re-read and saved even when no move happened, for example when more
            // than one column was selected.
            Dictionary<string, int> columnLocationsFromSheet = locationService.RefreshAndGetColumnLocations();
            locationService.SaveNewOrderSettings(columnLocationsFromSheet);
            }
            finally
            {
                eventsService.AddEventHandlerToSheet();
            }
        }

        /// <summary>
        /// Swaps two columns using the empty column just past the last one as scratch space: target
        /// goes to scratch, selected goes to target, scratch goes to selected. Only rows 3 down to
        /// the row returned by GetFirstEmptyRow(3) are moved.
        /// </summary>
        private void SwitchColumns(int targetColumnIndex, int selectedColumnIndex)
        {
            int lastColumn = locationService.FindLastColumn(3) + 1;
            var firstRow = locationService.GetFirstEmptyRow(3);
            activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, targetColumnIndex], activeSheetService.Sheet.Cells[firstRow, targetColumnIndex]]
                .Cut(activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, lastColumn], activeSheetService.Sheet.Cells[firstRow, lastColumn]]); //cut1

            activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, selectedColumnIndex], activeSheetService.Sheet.Cells[firstRow, selectedColumnIndex]]
                .Cut(activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, targetColumnIndex], activeSheetService.Sheet.Cells[firstRow, targetColumnIndex]]); //cut2

            activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, lastColumn], activeSheetService.Sheet.Cells[firstRow, lastColumn]]
                .Cut(activeSheetService.Sheet.Range[activeSheetService.Sheet.Cells[3, selectedColumnIndex], activeSheetService.Sheet.Cells[firstRow, selectedColumnIndex]]); //cut3

            // Selecting the target cell makes the selection follow the moved column, so repeated
            // moves keep acting on the same column.
            activeSheetService.Sheet.Cells[3, targetColumnIndex].Select();
            AutoFitVisibleColumns();
        }

        /// <summary>
        /// Autofits every visible column up to the last one on row 3, unless the AutoFitColumns
        /// setting is off; a null Settings.Default does not stop it.
        /// </summary>
        public void AutoFitVisibleColumns()
        {
            if (Settings.Default != null && !Settings.Default.AutoFitColumns) return;
            var autofittingProgressDialog = new ProgressDialog(translate.ColumnProviderAutoFitting, true);
            // ShowDialog blocks, so the progress dialog runs its own message loop on a separate
            // thread while the Excel work continues here.
            new Thread(() => autofittingProgressDialog.ShowDialog()).Start();
            try
            {
                var lastColumn = locationService.FindLastColumn(3);
                //sets auto width on columns
                for (int i = 1; i <= lastColumn; i++)
                {
                    Range column = (Range)activeSheetService.Sheet.Columns[i];
                    if (!column.EntireColumn.Hidden)
                    {
                        column.AutoFit();
                    }
                }
            }
            finally
            {
                // Close is marshalled through BeginInvokeIfRequired because the dialog belongs to
                // the thread started above; the finally closes it even when autofitting throws.
                autofittingProgressDialog.BeginInvokeIfRequired(() => autofittingProgressDialog.Close());
            }
        }

        /// <summary>
        /// The setting holds a JSON object of column key to visible flag; a JSON null deserializes
        /// to null, which becomes an empty dictionary.
        /// </summary>
        private Dictionary<string, bool> GetVisibilitySettingsFromProperties()
        {
            var retrievedDictionary = JsonConvert.DeserializeObject<Dictionary<string, bool>>(Settings.Default.ColumnVisibilitySettings);
            return retrievedDictionary ?? new Dictionary<string, bool>();
        }

        /// <summary>
        /// Returns an empty dictionary when there are no settings or no stored JSON; it never
        /// writes to settings.
        /// </summary>
        public Dictionary<string, bool> GetVisibilitySettings()
        {
            Dictionary<string, bool> columnVisibilitySettings = new Dictionary<string, bool>();
            if (Settings.Default != null)
            {
                if (Settings.Default.ColumnVisibilitySettings != null)
                {
                    columnVisibilitySettings = GetVisibilitySettingsFromProperties();
                }
            }

            return columnVisibilitySettings;
        }

        /// <summary>
        /// Like GetVisibilitySettings, but an empty result is seeded from the current sheet's
        /// visibility, keyed by Column.Key, and saved before it is returned.
        /// </summary>
        public Dictionary<string, bool> GetOrInitColumnVisibilitySettings()
        {
            Dictionary<string, bool> columnVisibilitySettings = new Dictionary<string, bool>();
            if (Settings.Default != null)
            {
                if (Settings.Default.ColumnVisibilitySettings != null)
                {
                    columnVisibilitySettings = GetVisibilitySettingsFromProperties();
                }
            }
            if (columnVisibilitySettings.Count == 0)
            {
                foreach (var column in GetColumnsData())
                {
                    // Add would throw if two sheet columns had the same key.
                    columnVisibilitySettings.Add(column.Key, column.IsVisible);
                }
                SaveNewVisibilitySettings(columnVisibilitySettings);
            }

            return columnVisibilitySettings;
        }

        /// <summary>
        /// Replaces the whole stored visibility map and saves the settings at once.
        /// </summary>
        public void SaveNewVisibilitySettings(Dictionary<string, bool> visibilitySettings)
        {
            Settings.Default.ColumnVisibilitySettings = JsonConvert.SerializeObject(visibilitySettings);
            Settings.Default.Save();
        }

        /// <summary>
        /// Applies every stored flag through the by-key overload, which ignores keys that are not
        /// on this sheet.
        /// </summary>
        public void SetVisibilityFromSettings()
        {
            foreach (KeyValuePair<string, bool> pair in GetVisibilitySettings())
            {
                ToggleColumnVisibilityByKey(pair.Key, pair.Value);
            }
        }
    }
}
