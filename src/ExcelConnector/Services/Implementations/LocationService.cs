/*
 * Tracks where named columns sit on the active Excel sheet, whose header row is row 3, finds issue
 * rows through the column headed "issueKey", and stores a user column order as JSON in application
 * settings. Two structures are kept. The first is a list of header texts filled by
 * RememberColumnNumbersFromSheet and read by GetIndexOfColumnByHeader. The second is a
 * name-to-position map filled from the sheet, from stored settings, or by SetColumnsOrder. Row
 * lookups depend on the header list, so it must be refreshed first (SaveNewOrderSettings also does
 * this), or the issue key column is reported as missing.
 */
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Newtonsoft.Json;
using ExcelConnector.Properties;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    public class LocationService : ILocationService
    {
        /// <summary>
        /// Returns the live map rather than a copy, so callers see later replacements only if they
        /// read the property again.
        /// </summary>
        public Dictionary<string, int> ColumnLocationsFromSettings => columnLocationsFromSettings;
        private readonly IActiveSheetService eCActiveSheet;

        private Dictionary<string, int> columnLocationsFromSettings = new Dictionary<string, int>();
        /// <summary>
        /// Header texts in sheet order; position i in the list is Excel column i + 1.
        /// </summary>
        private List<string> columnLocationsFromSheet = new List<string>();
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [Inject]
        public LocationService(IActiveSheetService eCActiveSheet)
        {
            this.eCActiveSheet = eCActiveSheet;
        }

        /// <summary>
        /// Returns the 1-based column of an exact, case-sensitive header match, or -1 when it is
        /// absent; for headers ["summary", "issueKey"], "issueKey" gives 1 + 1 = 2.
        /// </summary>
        public int GetIndexOfColumnByHeader(string columnHeader)
        {
            if (!columnLocationsFromSheet.Contains(columnHeader))
            {
                return -1;
            } else
            {
                const int FirstColumnIdx = 1;
                return FirstColumnIdx + columnLocationsFromSheet.IndexOf(columnHeader);
            }
        }

        /// <summary>
        /// Scans the header row rightwards from column 1 until the first blank cell and returns the
        /// column before it, so it counts the contiguous headers; a blank A3 gives 0, and headers
        /// after a gap are not reached.
        /// </summary>
        public int FindLastColumn(int headerRow = 3)
        {
            int columnIndex = 1;
            while (!String.IsNullOrWhiteSpace(eCActiveSheet.Sheet.Cells[headerRow, columnIndex].Value))
            {
                columnIndex++;
            }
            return columnIndex - 1;
        }

        public void RememberColumnNumbersFromSheet()
        {
            columnLocationsFromSheet = new List<string>();
            int cols = FindLastColumn();
            for (int i = 1; i <= cols; i++)
                columnLocationsFromSheet.Add(eCActiveSheet.Sheet.Cells[3, i].Value);
        }

        /// <summary>
        /// Counting starts at the header row itself, so with keys in rows 4 and 5 and row 6 blank
        /// the count reaches 3 and 3 + 3 = 6 is returned; if no issueKey column is known the header
        /// row is returned.
        /// </summary>
        public int GetFirstEmptyRow(int headerRow = 3)
        {
            int issueKeyColumn = GetIndexOfColumnByHeader("issueKey");
            int firstEmptyRow = 0;

            if (issueKeyColumn != -1)
            {
                try
                {
                    while (!String.IsNullOrWhiteSpace(eCActiveSheet.Sheet.Cells[headerRow + firstEmptyRow, issueKeyColumn].Value))
                        firstEmptyRow++;
                }
                catch (Exception)
                {
                    // Non-string cell values make the string check throw; this loop goes on from
                    // the row that failed, because firstEmptyRow keeps its count, and compares
                    // text through Convert.ToString.
                    while (!String.IsNullOrWhiteSpace(Convert.ToString(eCActiveSheet.Sheet.Cells[headerRow + firstEmptyRow, issueKeyColumn].Value)))
                        firstEmptyRow++;
                }
            }
            return firstEmptyRow + headerRow;
        }

        /// <summary>
        /// Maps each header text to its 1-based column and replaces the stored positions; a
        /// repeated header makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, int> RefreshAndGetColumnLocations()
        {
            Dictionary<string, int> pageLocations = new Dictionary<string, int>();
            int cols = FindLastColumn();
            for (int i = 1; i <= cols; i++)
                pageLocations.Add(eCActiveSheet.Sheet.Cells[3, i].Value, i);
            columnLocationsFromSettings = pageLocations;
            return columnLocationsFromSettings;
        }

        public void ClearColumns()
        {
            // The corners are given bottom-first, and Excel spans rows 3 to 4 across every header
            // column, so both headers and the row below lose contents and formatting.
            Excel.Range headerRows = eCActiveSheet.Sheet.Range[eCActiveSheet.Sheet.Cells[4, 1],
                eCActiveSheet.Sheet.Cells[3, FindLastColumn()]];
            headerRows.Clear();
            columnLocationsFromSettings = new Dictionary<string, int>();
        }

        /// <summary>
        /// Searches from row 5 downward and returns the first row whose key equals issueKey
        /// ignoring case, or -1 once an empty key cell ends the scan.
        /// </summary>
        public int GetRowNumberByIssueKey(string issueKey)
        {
            try
            {
                int issueKeyColumn = GetIndexOfColumnByHeader("issueKey");
                bool keepSearching = true;
                int index = 5;
                do
                {
                    try
                    {
                        if (String.IsNullOrEmpty(eCActiveSheet.Sheet.Cells[index, issueKeyColumn].Value))
                        {
                            keepSearching = false;
                        }
                        if (eCActiveSheet.Sheet.Cells[index, issueKeyColumn].Value.ToUpper() == issueKey.ToUpper()) return index;
                    }
                    catch (Exception)
                    {
                        // Cells whose value cannot be upper-cased fall back to an exact,
                        // case-sensitive text comparison; a mismatch is logged and the scan
                        // continues.
                        if (Convert.ToString(eCActiveSheet.Sheet.Cells[index, issueKeyColumn].Value) == issueKey)
                        {
                            return index;
                        }
                        else
                        {
                            log.Error("Invalid issue key: " + eCActiveSheet.Sheet.Cells[index, issueKeyColumn].Value);
                        }
                    }
                    index++;
                }
                while (keepSearching);

                return -1;
            } catch (Exception ex)
            {
                // Any failure escaping the scan is logged with its stack trace and rethrown to the
                // caller.
                log.Error("Error during searching for issue key: " + ex.Message);
                log.ErrorStackTrace(ex);
                throw ex;
            }

        }

        /// <summary>
        /// Returns the first row from 5 down with an empty issue key, not the last filled one: keys
        /// in rows 5 to 7 give 8; without an issueKey column the result is 5.
        /// </summary>
        public int GetLastRowNumber()
        {
            int row = 5;
            int issueKeyColumn = GetIndexOfColumnByHeader("issueKey");
            while (issueKeyColumn != -1 && !String.IsNullOrEmpty(Convert.ToString(eCActiveSheet.Sheet.Cells[row, issueKeyColumn].Value)))
            {
                row++;
            }
            return row;
        }

        public Dictionary<string, int> GetOrInitColumnOrderSettings()
        {
            Dictionary<string, int> orderSettings = new Dictionary<string, int>();
            if (Settings.Default != null && Settings.Default.ColumnOrderSettings != null)
            {
                orderSettings = GetOrderSettingsFromProperties();
            }
            // When nothing usable is stored, saving the empty map writes the current stored value
            // back as JSON and reloads the header list; the empty map is still returned.
            if (orderSettings.Count == 0)
            {
                SaveNewOrderSettings(orderSettings);
            }
            return orderSettings;
        }
        /// <summary>
        /// Merges into the stored order: names already stored take the new position, new names are
        /// added, and stored names missing from the argument are kept.
        /// </summary>
        public void SaveNewOrderSettings(Dictionary<string, int> orderSettings)
        {
            Dictionary<string, int> updatedSettings = GetOrderSettings();
            foreach (KeyValuePair<string, int> entry in orderSettings)
            {
                if (updatedSettings.ContainsKey(entry.Key))
                {
                    updatedSettings[entry.Key] = orderSettings[entry.Key];
                }
                else
                {
                    updatedSettings.Add(entry.Key, entry.Value);
                }
            }            

            RememberColumnNumbersFromSheet();
            Settings.Default.ColumnOrderSettings = JsonConvert.SerializeObject(updatedSettings);
            Settings.Default.Save();
        }
        public Dictionary<string, int> GetOrderSettings()
        {
            Dictionary<string, int> orderSettings = new Dictionary<string, int>();
            if (Settings.Default != null && Settings.Default.ColumnOrderSettings != null)
            {
                orderSettings = GetOrderSettingsFromProperties();
            }
            return orderSettings;
        }

        /// <summary>
        /// A setting whose JSON deserializes to null yields an empty map instead of null.
        /// </summary>
        private Dictionary<string, int> GetOrderSettingsFromProperties()
        {
            Dictionary<string, int> properties_val = JsonConvert.DeserializeObject<Dictionary<string, int>>(Settings.Default.ColumnOrderSettings);
            return properties_val ?? new Dictionary<string, int>();
        }
        /// <summary>
        /// With no positions in memory, the stored map is adopted whole; otherwise stored positions
        /// overwrite only names already present, and other stored names are ignored.
        /// </summary>
        public void SetOrderFromSettings()
        {
            Dictionary<string, int> orderSettings = GetOrderSettings();
            if (columnLocationsFromSettings.Count == 0)
            {
                columnLocationsFromSettings = orderSettings;
                return;
            }
            foreach (KeyValuePair<string, int> entry in orderSettings)
            {
                if (columnLocationsFromSettings.ContainsKey(entry.Key))
                {
                    columnLocationsFromSettings[entry.Key] = entry.Value;
                }
            }
            return;
        }
        /// <summary>
        /// Keys are column names. The result holds the known names in ascending stored position,
        /// followed by the remaining input names in input order. With positions {b:1, a:2} and
        /// input {a, c, b}, names are inserted as b, a, c.
        /// </summary>
        public Dictionary<string, string> SetColumnsOrder(Dictionary<string, string> actualColumns)
        {
            SetOrderFromSettings();
            if (columnLocationsFromSettings.Count == 0)
            {
                // With no known positions, each input name gets positions 1, 2, 3 and so on in its
                // enumeration order, and the input is returned unchanged.
                var columns = actualColumns.Keys; // Get the ICollection
                for (var i = 0; i < columns.Count; i++)
                {
                    columnLocationsFromSettings.Add(columns.ElementAt(i), i + 1);
                }
                return actualColumns;
            }

            var updatedSettings = new Dictionary<string, string>();
            foreach (var pair in columnLocationsFromSettings.OrderBy(pair => pair.Value))
            {
                var name = pair.Key;
                if (actualColumns.ContainsKey(name))
                {
                    updatedSettings.Add(name, actualColumns[name]);
                }
            }
            foreach (var pair in actualColumns)
            {
                var name = pair.Key;
                if (!updatedSettings.ContainsKey(name))
                {
                    updatedSettings.Add(name, pair.Value);
                }
            }
            
            return updatedSettings;
        }

    }
}
