/*
 * Finds worksheet columns by their header text and acts on them: showing or hiding columns and
 * rows, adding a dropdown to a cell from metadata, and reading header names and issue keys. One
 * lookup scans a header row from column 1 until the first blank cell, so a gap in the headers ends
 * the scan there. The other lookup reads indexes from the columnLocations map instead of the
 * sheet. Lookups mostly use row 4 as the header row, while the visibility helpers search row 3.
 */
using ExcelConnector.MetaIssueTypeInfo;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.REST;
using log4net;
using ExcelConnector.CreateMeta;
using ExcelConnector.REST.Models;
using ExcelConnector.Extensions;
using System.Windows.Forms;
using ExcelConnector.Cells;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// A column of -1, which the header lookups return when a header is missing, makes this do
        /// nothing. An empty project or issue type is read from this row under the "project" and
        /// "issuetype" headers in row 4. The column's own row-4 header picks the field whose values
        /// are listed, and the project name is turned into a key through the meta file. No dropdown
        /// is added when there are no options.
        /// </summary>
        public void insertDropDown(int row, int column, string project = "", string issueType = "")
        {
            MetaFileIO metaFile = globals.MetaFileIO;
            if (column != -1)
            {
                if (project.Equals(""))
                {
                    project = Sheet.Cells[row, GetIndexOfColumnByHeader("project", 4)].Value;
                }
                if (issueType.Equals(""))
                {
                    issueType = Sheet.Cells[row, GetIndexOfColumnByHeader("issuetype", 4)].Value;
                }
                string columnName = Sheet.Cells[4, column].Value;
                string projectKey = metaFile.getProjectKeyByName(project);
                List<string> options = getValuesForDropdown(projectKey, issueType, columnName);
                if (options.Count > 0)
                {
                    insertDropDown(row, column, options);
                }
            }
        }
        /// <summary>
        /// Returns the 1-based index of the first match, or -1. Only columns up to the first blank
        /// header are searched. Example: row 4 holding "project", "issuetype" gives 2 for
        /// "issuetype".
        /// </summary>
        public int GetIndexOfColumnByHeader(string columnHeader, int headerRow)
        {
            int columns = FindLastColumn(headerRow);
            for (int i = 1; i <= columns; i++)
            {
                if (columnHeader.Equals(Sheet.Cells[headerRow, i].Value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads the cached map instead of the sheet. A missing key is logged at trace level, and
        /// any other error is shown in a message box; both return -1.
        /// </summary>
        public int GetIndexOfColumnByHeader(string columnHeader)
        {
            try
            {
                return columnLocations[columnHeader];
            } catch (KeyNotFoundException)
            {
                log.Trace("Cant find column " + columnHeader);
                return -1;
            }
            catch (Exception e)
            {
                log.Error(e.ToString());
                MessageBox.Show(e.ToString(), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return -1;
            }
        }

        /// <summary>
        /// Example: A4 to C4 filled and D4 blank stops the loop at 4 and returns 3. A blank A4
        /// returns 0.
        /// </summary>
        public int FindLastColumn(int headerRow = 4)
        {
            int columns = 1;
            while (!string.IsNullOrWhiteSpace(Sheet.Cells[headerRow, columns].Value))
            {
                columns++;
            }

            return columns - 1;
        }

        /// <summary>
        /// Every field except issueKey is kept. When no field is keyed "parent", the field from
        /// getParentField is appended at the end.
        /// </summary>
        private List<KeyValuePair<string, MetaField>> getColumnsForNewSheet(MetaFileIO metaFile)
        {
            List<KeyValuePair<string, MetaField>> fields = new List<KeyValuePair<string, MetaField>>();
            bool containsParent = false;
            foreach (KeyValuePair<string, MetaField> field in metaFile.getAllFields())
            {
                if (field.Key == "issueKey")
                {
                    continue;
                }
                if (field.Key == "parent")
                {
                    containsParent = true;
                }
                fields.Add(field);
            }
            if (!containsParent)
            {
                fields.Add(metaFile.getParentField());
            }
            return fields;
        }

        public void toggleColumnVisibility(string header, bool isVisible)
        {
            try
            {
                // Searches header row 3, not the row-4 default. A COM failure, such as when the
                // column is gone, is logged at debug level and ignored.
                Microsoft.Office.Interop.Excel.Range column = Sheet.Columns[GetIndexOfColumnByHeader(header, 3)];
                column.EntireColumn.Hidden = !isVisible;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                log.Debug("Column no longer exists: " + header);
            }
            
        }

        /// <summary>
        /// Flips the column's current hidden state, and autofits its width only when the column
        /// becomes visible.
        /// </summary>
        public void toggleColumnVisibility(string key)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range column = Sheet.Columns[GetIndexOfColumnByHeader(key)];
                column.EntireColumn.Hidden = !column.EntireColumn.Hidden;
                if (!column.EntireColumn.Hidden) column.AutoFit();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                log.Warn("Column no longer exists: " + key);
            }
        }

        public void toggleColumnVisibility(int columnIndex, bool isVisible)
        {
            Microsoft.Office.Interop.Excel.Range column = Sheet.Columns[columnIndex];
            column.EntireColumn.Hidden = !isVisible;
        }

        /// <summary>
        /// Unlike the toggles, this catches no COM failure, so an error stops the loop partway
        /// through.
        /// </summary>
        public void hideColumns(string[] columns)
        {
            foreach (string column in columns)
            {
                Microsoft.Office.Interop.Excel.Range Col = Sheet.Columns[GetIndexOfColumnByHeader(column, 3)];
                Col.EntireColumn.Hidden = true;
            }
        }

        private void hideRow(int rowNumber)
        {
            Microsoft.Office.Interop.Excel.Range row = Sheet.Rows[rowNumber];
            row.EntireRow.Hidden = true;
        }

        /// <summary>
        /// The count comes from row 4 even when headerRowIndex names another row. Names are then
        /// read from headerRowIndex for that many columns.
        /// </summary>
        public string[] getColumnNamesFromJiraSheet(int headerRowIndex)
        {
            int lastColumn = FindLastColumn(4);
            string[] columns = new string[lastColumn];
            for (int i = 1; i <= lastColumn; i++)
            {
                columns[i - 1] = Sheet.Cells[headerRowIndex, i].Value;
            }

            return columns;
        }
        /// <summary>
        /// Reads the issueKey column from row 5 up to the row before the one getFirstEmptyRow(4)
        /// returns, then drops "%" entries. On error, callers get a one-element array whose entry
        /// is null.
        /// </summary>
        private string[] getIssueKeysFromSheet()
        {
            try
            {
                int issueKeyIndex = GetIndexOfColumnByHeader("issueKey");
                List<string> keys = new List<string>();
                int firstEmptyRow = getFirstEmptyRow(4);
                for (int row = 5; row < firstEmptyRow; row++)
                {
                    string issueKey = Sheet.Cells[row, issueKeyIndex].Value;
                    keys.Add(issueKey);
                }
                keys.RemoveAll(item => item.Equals("%"));
                return keys.ToArray();
            } catch (Exception e)
            {
                log.Error("Error during getting issue keys: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show("Unknown error occurred when getting issue keys from the sheet: " + e.Message + "\n\n Stack Trace: " + e.StackTraceFormatted(), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return new string[1];
            }
            
        }
    }
}
