/*
 * Builds and reads the fixed layout of an Excel worksheet that lists issues, working on whichever
 * sheet the active-sheet service currently holds. GenerateSheet lays it out: row 1 holds a merged
 * "generated by" stamp, row 2 a merged hyperlink to the source URL, row 3 is hidden, row 4 is the
 * bold header row, and issue rows start at row 5. The other methods read that layout back, using
 * the location service to find a column by its header and the first empty row. Failures are
 * logged, and most also show a message box before returning a fallback value.
 */
using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using Microsoft.Office.Interop.Excel;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Exception = System.Exception;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ExcelConnector.Services.Implementations
{
    /// <summary>
    /// Depends only on the four injected services; holds no other state, so every call reads the
    /// live worksheet.
    /// </summary>
    public class SheetService : ISheetService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IMetaService metaService;
        private readonly IApiFacade apiFacade;
        private readonly ILocationService locationService;
        private readonly IActiveSheetService activeSheetService;

        /// <summary>
        /// Ninject uses this constructor; the first parameter is stored as activeSheetService.
        /// </summary>
        [Inject]
        public SheetService(IActiveSheetService eCActiveSheet, IApiFacade apiFacade, IMetaService metaService,
            ILocationService locationService)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            activeSheetService = eCActiveSheet;
            this.locationService = locationService;
        }

        /// <summary>
        /// Tests A2, the merged hyperlink cell that GenerateSheet writes, so a sheet without that
        /// link counts as empty.
        /// </summary>
        public bool IsSheetEmpty() =>
            string.IsNullOrEmpty(activeSheetService.Sheet.Cells[2, 1].value);

        /// <summary>
        /// A non-empty A1 is taken as the "generated by" stamp written by GenerateSheet.
        /// </summary>
        public bool IsGeneratedByEC() =>
            !String.IsNullOrEmpty(activeSheetService.Sheet.Cells[1, 1].value);

        /// <summary>
        /// A4 is the first header cell, which holds the issue key column when the layout comes from
        /// GenerateSheet.
        /// </summary>
        public bool HasColumns() =>
            !string.IsNullOrWhiteSpace(activeSheetService.Sheet.Cells[4, 1].Value);

        public string GetURLFromSheet(Worksheet worksheet)
        {
            var fullURL = "";
            try
            {
                Range endpointRow = worksheet.Cells[2, 1];
                fullURL = endpointRow.Hyperlinks[1].Address;

                if (fullURL.Contains("/issues/?jql"))
                {
                    var splitLink = fullURL.Split(new[] {"/issues/?jql"}, StringSplitOptions.None);
                    fullURL = splitLink[0];
                }
                else if (fullURL.Contains("/issues/?filter"))
                {
                    var splitLink = fullURL.Split(new[] {"/issues/?filter"}, StringSplitOptions.None);
                    fullURL = splitLink[0];
                }
                else if (fullURL.Contains("/secure/IssueNavigator.jspa"))
                {
                    var splitLink = fullURL.Split(new[] {"/secure/IssueNavigator.jspa"}, StringSplitOptions.None);
                    fullURL = splitLink[0];
                }
                else if (fullURL.Contains("/secure"))
                {
                    fullURL = fullURL.Substring(0, fullURL.IndexOf("/secure", StringComparison.Ordinal));
                }
            }
            catch (Exception)
            {
                log.Warn("Cannot parse URL, leaving as is.");
            }

            return fullURL;
        }

        public string GetURLFromActiveSheet() => GetURLFromSheet(activeSheetService.Sheet);

        /// <summary>
        /// Goes from the last shape down to 1 because the Shapes collection is 1-based and
        /// renumbers after each Delete; counting upward would skip every other shape.
        /// </summary>
        public void RemoveShapes()
        {
            for (var i = activeSheetService.Sheet.Shapes.Count; i > 0; i--)
            {
                activeSheetService.Sheet.Shapes.Item(i).Delete();
            }
        }

        public void ClearSheet()
        {
            activeSheetService.Sheet.Cells.Clear();
        }

        private void SetFocusOnFirstCell()
        {
            var selectFirstCell = activeSheetService.Sheet.Range["A1", "A1"];
            selectFirstCell.Select();
        }

        private void HideRow(int rowNumber)
        {
            Range row = activeSheetService.Sheet.Rows[rowNumber];
            row.EntireRow.Hidden = true;
        }

        /// <summary>
        /// Order matters: the column list must be complete before its count sets the width of the
        /// merged rows 1 and 2. If the merge or hyperlink step throws, the method returns early,
        /// and the bold header, hidden row 3, auto-fit, column refresh and frozen panes are all
        /// skipped.
        /// </summary>
        public void GenerateSheet(string url)
        {
            SetFocusOnFirstCell();
            var fields = GetColumnsForNewSheet();

            // Puts the issue key first so it is always column 1; GetColumnsForNewSheet leaves it
            // out so it is not added twice.
            fields.Insert(
                0,
                new KeyValuePair<string, MetaField>("issueKey",
                    new MetaField {Name = translate.SheetProviderIssueKeyName}));


            RemoveShapes();

            try
            {
                // The merge spans one cell per field, so with four fields rows 1 and 2 are merged
                // across A to D.
                var startRange = activeSheetService.Sheet.Range[
                    activeSheetService.Sheet.Cells[1, 1],
                    activeSheetService.Sheet.Cells[1, fields.Count]
                ];  

                activeSheetService.Sheet.Cells[1, 1].value =
                    translate.SheetProviderGeneratedBy + DateTime.Now;
                startRange.Merge();

                activeSheetService.Sheet.Range[
                        activeSheetService.Sheet.Cells[2, 1],
                        activeSheetService.Sheet.Cells[2, fields.Count]]
                    .Merge();

                // Writes the link into A2, where IsSheetEmpty and GetURLFromSheet look for it.
                activeSheetService.Sheet.Hyperlinks.Add(activeSheetService.Sheet.Cells[2, 1], url, Type.Missing,
                    url, translate.SheetProviderJiraAdress);
            }
            catch (Exception e)
            {
                log.Error("Cannot render Jira worksheet in this file due to column count limit. Please make sure you are using Excel Connector in .xlsx file: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show(new Form {TopMost = true}, translate.SheetProviderRenderError, translate.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            activeSheetService.Sheet.Rows[4].Font.Bold = true;
            HideRow(3);

            // Columns are auto-fitted only when the AutoFitColumns setting is on.
            if (Properties.Settings.Default != null && Properties.Settings.Default.AutoFitColumns)
            {
                activeSheetService.Sheet.Cells.Columns.AutoFit();
            }

            // Runs after the layout is written so the column locations are read from the new
            // sheet; the return value is not used here.
            locationService.RefreshAndGetColumnLocations();
            // Splitting at row 4 and then freezing keeps rows 1 to 4 in view while the issue rows
            // scroll.
            activeSheetService.Sheet.Application.ActiveWindow.SplitRow = 4;
            activeSheetService.Sheet.Application.ActiveWindow.FreezePanes = true;
        }

        /// <summary>
        /// Returns every field from the meta service except "issueKey", then appends the parent
        /// field if no "parent" key was seen. For example, issueKey, summary and status give
        /// summary, status, parent.
        /// </summary>
        private List<KeyValuePair<string, MetaField>> GetColumnsForNewSheet()
        {
            var fields = new List<KeyValuePair<string, MetaField>>();
            var containsParent = false;

            foreach (var field in metaService.GetAllFields())
            {
                if (field.Key == "issueKey")
                    continue;

                if (field.Key == "parent")
                    containsParent = true;

                fields.Add(field);
            }

            if (!containsParent)
            {
                fields.Add(metaService.GetParentField());
            }

            return fields;
        }

        /// <summary>
        /// Walks down the issue key column from row 5 and stops at the first null or empty cell.
        /// With keys in rows 5 and 6 and row 7 empty, it returns two keys. If the "issuekey" header
        /// is not found (-1), it returns an empty array without reading any cell.
        /// </summary>
        public string[] GetIssueKeysFromJiraGeneratedSheet()
        {
            try
            {
                var fields = apiFacade.GetFields();
                var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issuekey");
                bool isIssueKey = true;
                int rowNumber = 5;
                string row;
                List<string> issueKeys = new List<string>();

                if (issueKeyColumn == -1)
                {
                    return issueKeys.ToArray();
                }

                while (isIssueKey)
                {
                    row = activeSheetService.Sheet.Cells[rowNumber, issueKeyColumn].Value;

                    if (String.IsNullOrEmpty(row))
                        isIssueKey = false;
                    else
                        issueKeys.Add(row);

                    rowNumber++;
                }

                return issueKeys.ToArray();
            }
            catch (Exception ex)
            {
                log.Error("Error during getting issue keys from Jira generated sheet: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show(
                    string.Format(translate.SheetProviderUnknownErrorECSheet, ex.Message, "\n\n",
                        ex.StackTraceFormatted()),
                    translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On error the result is a one-element array whose only entry is null, not an
                // empty array.
                return new string[1];
            }
        }

        /// <summary>
        /// Reads the issue key from the row of each cell in the range, so a selection two columns
        /// wide gives two entries per row, and empty key cells give null entries.
        /// </summary>
        public string[] GetIssueKeysFromJiraGeneratedSheet(Range range)
        {
            try
            {

                var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
                var issueKeys = new List<string>();
                string issueKey;

                foreach (Range row in range)
                {
                    issueKey = activeSheetService.Sheet.Cells[row.Row, issueKeyColumn].Value;
                    issueKeys.Add(issueKey);
                }

                return issueKeys.ToArray();
            }
            catch (Exception ex)
            {
                log.Error("Error during getting issue keys from Jira sheet: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show(
                    string.Format(translate.SheetProviderUnknownErrorJIRASheet, ex.Message, "\n\n",
                        ex.StackTraceFormatted()),
                    translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new string[1];
            }
        }

        /// <summary>
        /// Turns Interactive off and back on as a probe. If Excel refuses, for example while a cell
        /// is being edited, the user is told to stop editing and true is returned. When Interactive
        /// is already false, no probe is made and the result is false.
        /// </summary>
        public bool IsSheetCurrentlyEdited()
        {
            var excelApp = activeSheetService.Sheet.Application;
            if (excelApp.Interactive == true)
            {
                try
                {
                    excelApp.Interactive = false;
                    excelApp.Interactive = true;

                }
                catch (Exception)
                {
                    MessageBox.Show(translate.SheetProviderStopEditing);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts rows from 4 up to the row before the first empty one whose issue key cell fill
        /// ColorIndex equals the enum's integer value.
        /// </summary>
        public int GetAmountOfIssuesOnSheet(SheetColors color)
        {
            var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
            var firstEmptyRow = locationService.GetFirstEmptyRow(3);
            var amountOfIssues = 0;

            for (int i = 4; i < firstEmptyRow; i++)
            {
                if (activeSheetService.Sheet.Cells[i, issueKeyColumn].Interior.ColorIndex == (int) color)
                    amountOfIssues++;
            }

            return amountOfIssues;
        }

        /// <summary>
        /// The HashSet collapses repeated project names. On error it returns an empty set after
        /// logging, with no message box.
        /// </summary>
        public HashSet<string> GetProjectNamesFromSheet()
        {
            try
            {
                var projectNameColumn = locationService.GetIndexOfColumnByHeader("project");
                var projects = new HashSet<string>();
                var firstEmptyRow = locationService.GetFirstEmptyRow(3);
                string projectName;

                for (int i = 5; i < firstEmptyRow; i++)
                {
                    projectName = activeSheetService.Sheet.Cells[i, projectNameColumn].Value;
                    projects.Add(projectName);
                }

                return projects;

            }
            catch (Exception ex)
            {
                log.Error("Error during getting projects: " + ex.Message);
                log.ErrorStackTrace(ex);
                return new HashSet<string>();
            }
        }

        public string[] GetIssueKeysFromSheet()
        {
            try
            {
                var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
                var issueKeys = new List<string>();

                var firstEmptyRow = locationService.GetFirstEmptyRow(3);
                string issueKey;

                for (int i = 5; i < firstEmptyRow; i++)
                {
                    // Convert.ToString turns an empty cell's null into "" and a numeric cell into
                    // its text.
                    issueKey = Convert.ToString(activeSheetService.Sheet.Cells[i, issueKeyColumn].Value);
                    issueKeys.Add(issueKey);
                }

                // A "%" cell is dropped from the result; an empty cell gives an empty key, which
                // is kept.
                issueKeys.RemoveAll(item => item == "%");
                return issueKeys.ToArray();

            }
            catch (Exception ex)
            {
                log.Error("Error during getting issue keys: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show(
                    string.Format(translate.SheetProviderUnknowErrorSheet, ex.Message, "\n\n",
                        ex.StackTraceFormatted()),
                    translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new string[1];
            }
        }

        /// <summary>
        /// Row and column indexes are 1-based, as in Excel's Cells.
        /// </summary>
        public void SetFocusToCell(int rowIndex, int columnIndex)
        {
            activeSheetService.Sheet.Cells[rowIndex, columnIndex].Select();
        }

        /// <summary>
        /// Returns false at once when there is no header row. Otherwise it scans issue rows from 5
        /// for ColorIndex 36 or 35 and stops at the first match. If one is found, it asks whether
        /// to discard changes. The default button is No, which gives true; Yes gives false.
        /// </summary>
        public bool IsSheetChanged()
        {
            var isSheetChanged = false;

            if (!HasColumns())
                return false;

            var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
            var firstEmptyRow = locationService.GetFirstEmptyRow(3);

            for (int i = 5; i < firstEmptyRow; i++)
            {
                if (activeSheetService.Sheet.Cells[i, issueKeyColumn].Interior.ColorIndex == 36 ||
                    activeSheetService.Sheet.Cells[i, issueKeyColumn].Interior.ColorIndex == 35)
                {
                    isSheetChanged = true;
                    break;
                }
            }

            if (isSheetChanged)
            {
                var result = MessageBox.Show(translate.SheetProviderDiscardChanges,
                    translate.SheetProviderRefreshIssue,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    isSheetChanged = false;
                }
                else if (result == DialogResult.No)
                {
                    isSheetChanged = true;
                }

            }

            return isSheetChanged;
        }
    }
}
