using Excel2JIRA.Constants;
using Excel2JIRA.Log;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Excel2JIRA
{
    internal partial class ExcelWorker
    {
        /// <summary>
        ///     The currently active Worksheet
        /// </summary>
        public Excel.Worksheet sheet
        {
            // Every read returns whichever worksheet is active at that moment, so switching sheets
            // between calls changes which sheet later calls act on.
            get { return Globals.Mainframe.Application.ActiveSheet; }
            // The assigned value goes to _sheet, which the getter above does not read.
            set { _sheet = value; }
        }

        /// <summary>
        ///     Worksheet of this <see cref="Excel2JIRA.ExcelWorker" />
        /// </summary>
        protected Excel.Worksheet _sheet;

        /// <summary>
        ///     Visual feedback for editing cells
        /// </summary>
        protected Excel.DocEvents_ChangeEventHandler changeHandler;

        /// <summary>
        /// Returned by FindLastColumn instead of searching while IsFilterActive is true.
        /// </summary>
        private int lastColumnWithFilterActive;

        /// <summary>
        /// Returned by FindLastRow instead of searching while IsFilterActive is true.
        /// </summary>
        private int lastRowWithFilterActive;

        private string filterWord;

        private int filterColumn;

        private string oldCellValue;

        /// <summary>
        ///     Event trigger for changes to issue tags. Invoked when a change occurs
        /// </summary>
        public event StartChangesEventHandler StartChanges;

        /// <summary>
        ///     Returns a list of all projects of all issues on the active worksheet
        /// </summary>
        /// <returns></returns>
        public List<string> GetListOfProjects()
        {
            List<string> projectsList = new List<string>();
            // If the key header is missing this is -1, and reading column -1 throws, which the
            // catch below turns into a null result.
            int keyColumn = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);

            int lastRow = this.FindLastRow();
            // Data rows start at 5 because row 4 holds the headers.
            for (int rowIndex = 5; rowIndex < lastRow; rowIndex++)
            {
                string cellValue;
                try
                {
                    cellValue = (string) sheet.Cells[rowIndex, keyColumn].Text;
                }
                catch
                {
                    MessageBox.Show("Exel Connector for JIRA requires at least one issue to be present in your generated Excell Sheet before you log in.");
                    return null;
                }

                // Cells without a dash cannot yield a project key and are skipped.
                if (cellValue == null || !cellValue.Contains("-"))
                {
                    continue;
                }

                // The project key is the text before the first dash, e.g. "ABC-123" gives "ABC".
                // Keys keep the order in which they first appear, without duplicates.
                string projectKey = cellValue.Substring(0, cellValue.IndexOf('-'));

                if (!projectsList.Contains(projectKey))
                {
                    projectsList.Add(projectKey);
                }
            }

            return projectsList;
        }

        /// <summary>
        ///     Event handler handling the change event of tags
        /// </summary>
        public delegate void StartChangesEventHandler(Object sender, StartChangesEventArgs e);


        /// <summary>
        ///     Get the column index by its header (<see cref="columnHeader" />)
        /// </summary>
        /// <param name="columnHeader">Exact headr of the column in default language</param>
        /// <returns>Column index of column with header, or -1 if no such column exists</returns>
        protected int GetIndexOfColumnByHeader(string columnHeader)
        {
            int nColumns = this.FindLastColumn();
            for (int j = 1; j <= nColumns; j++)
            {
                // Matches against the displayed text of header row 4, compared exactly and
                // case-sensitively.
                if (columnHeader.Equals(sheet.Cells[4, j].Text))
                {
                    Logger.WriteLog(LogLevel.DEBUG, "Column " + columnHeader + " found at index: " + j);
                    return j;
                }
            }

            // A missing header is also recorded in ExcelConstants, so this lookup has that side
            // effect as well as returning -1.
            ExcelConstants.SetHeaderUnavailable(columnHeader);
            Logger.WriteLog(LogLevel.DEBUG, "Column " + columnHeader + " not found");
            return -1; // means not found
        }

        /// <summary>
        ///     Create a dropdown list to the cell with location <see cref="rowIndex" /> and <see cref="columnIndex" />
        ///     containing values from a <see cref="List{String}" /> showing available values to select. In case the provided
        ///     <see cref="List{String}" /> is empty, remove the drodpwond list entirely
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="listOfValues"></param>
        protected void CreateDropDown(int rowIndex, int columnIndex, List<string> listOfValues)
        {
            // An empty list means the pick-list is removed, not emptied.
            if (listOfValues.Count != 0)
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    Excel.Range Cell = sheet.Cells[rowIndex, columnIndex];

                    // Text format keeps picked values such as numeric-looking keys stored as typed
                    // rather than converted.
                    Cell.NumberFormat = "@";

                    // A cell holds only one validation rule, so the old rule is cleared before a
                    // new one is added.
                    Cell.Validation.Delete();
                    // The entries are joined with LINE_SEPARATOR into a single list source, so no
                    // entry may contain that separator itself.
                    Cell.Validation.Add(Excel.XlDVType.xlValidateList,
                        Excel.XlDVAlertStyle.xlValidAlertStop, Type.Missing, string.Join(ExcelConstants.LINE_SEPARATOR, listOfValues.ToArray()),
                        Type.Missing);

                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG,
                        "Cannot create dropdown for column. " + e.StackTrace
                        );
                }
            }
            else // delete validation
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    Excel.Range Cell = sheet.Cells[rowIndex, columnIndex];

                    Cell.NumberFormat = "@";

                    Cell.Validation.Delete();
                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG,
                        "Cannot remove dropdown for column. " + e.StackTrace);
                }
            }
        }

        protected void CreateDropDown(Excel.Range range, string[] input)
        {
            // A null or empty array removes the pick-list, as the list overload does for an empty
            // list.
            if (input != null && input.Length > 0)
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    range.NumberFormat = "@";

                    range.Validation.Delete();
                    range.Validation.Add(Excel.XlDVType.xlValidateList,
                        Excel.XlDVAlertStyle.xlValidAlertStop, Type.Missing, string.Join(ExcelConstants.LINE_SEPARATOR, input),
                        Type.Missing);

                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG, "Cannot create dropdown for column. " + e.StackTrace);
                }
            }
            else
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    range.NumberFormat = "@";

                    range.Validation.Delete();
                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG,
                        "Cannot remove dropdown for column. " + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// The input is used unchanged as the validation source, so the caller must pass an already
        /// joined list.
        /// </summary>
        protected void CreateDropDownRaw(Excel.Range range, string input)
        {
            // A null or empty string removes the pick-list instead.
            if (input != null && input.Length > 0)
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    range.NumberFormat = "@";

                    range.Validation.Delete();
                    range.Validation.Add(Excel.XlDVType.xlValidateList,
                        Excel.XlDVAlertStyle.xlValidAlertStop, Type.Missing, input,
                        Type.Missing);

                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG, "Cannot create dropdown for column. " + e.StackTrace);
                }
            }
            else
            {
                try
                {
                    UnProtectSheet(); // Unprotect the sheet

                    range.NumberFormat = "@";

                    range.Validation.Delete();
                    ProtectSheet(); // Protect the sheet
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.DEBUG,
                        "Cannot remove dropdown for column. " + e.StackTrace);
                }
            }
        }


        /// <summary>
        ///     Search for the last row inside the columns bounds with content. Note that this works even if nothing was searched
        ///     yet, as the first row
        ///     will have this content with any sheet generated by this plugin
        /// </summary>
        /// <returns>Index of the last row</returns>
        protected int FindLastRow()
        {
            // While filtering, the stored value is used in place of a search.
            if (IsFilterActive)
            {
                return lastRowWithFilterActive;
            }

            // Searching for any content backwards by rows finds the bottom-most used cell.
            Excel.Range lastCell = sheet.Cells.Find("*", Type.Missing,
                Type.Missing, Type.Missing, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlPrevious,
                false, Type.Missing, Type.Missing);
            // An empty sheet gives 5, the first data row.
            return lastCell != null ? lastCell.Row : 5;
        }

        /// <summary>
        ///     Search for the last column inside the rows bounds with content. Note that this works even if nothing was searched
        ///     yet, as the first column
        ///     will have this content with any sheet generated by this plugin
        /// </summary>
        /// <returns>Index of the last column</returns>
        protected int FindLastColumn()
        {
            if (IsFilterActive)
            {
                return lastColumnWithFilterActive;
            }

            Excel.Range lastCell = sheet.Cells.Find("*", Type.Missing,
                Type.Missing, Type.Missing, Excel.XlSearchOrder.xlByColumns,
                Excel.XlSearchDirection.xlPrevious, false, Type.Missing,
                Type.Missing);

            // An empty sheet gives 50 columns to scan.
            return lastCell != null ? lastCell.Column : 50;
        }

        /// <summary>
        ///     Returns a list of all headers of the columns of the tags from the tag worksheet on the current program
        /// </summary>
        /// <returns>a <code>List</code> of all headers of the columns of the tags from the tag worksheet on the current program</returns>
        public List<string> GetAllHeaders()
        {
            return GetDataFromRow(4);
        }

        /// <summary>
        /// Returns a 1-based column index for the first header equal to fieldName, or 0 if none
        /// matches, unlike the -1 of GetIndexOfColumnByHeader.
        /// </summary>
        public int GetHeaderPosition(string fieldName)
        {
            var headers = GetAllHeaders();
            for (int i = 0;i < headers.Count;i++)
            {
                // CompareTo is a culture-sensitive comparison, not an ordinal one.
                if (headers[i].CompareTo(fieldName) == 0)
                {
                    return i+1;
                }
            }
            return 0;
        }

        public List<string> GetAllHeadersEnglish()
        {
            // Headers with no entry in LocaleUserFields are kept as shown on the sheet.
            var headersLocale = GetDataFromRow(4);

            for (int i = 0; i < headersLocale.Count; i++)
            {
                string temp = headersLocale[i];
                headersLocale[i] = ExcelConstants.LocaleUserFields.ContainsKey(temp) ? 
                    ExcelConstants.LocaleUserFields[temp] : 
                    temp;
            }

            return headersLocale;
        }

        /// <summary>
        /// Get all the data from a certain row
        /// </summary>
        /// <param name="rowNumber"></param>
        /// <returns></returns>
        private List<string> GetDataFromRow(int rowNumber)
        {
            // The sheet is unprotected for the read and protected again afterwards.
            UnProtectSheet();
            List<string> allHeaders = new List<string>();
            int nColumns = this.FindLastColumn();
            // The list has one entry per column up to the last used one, so entry i-1 belongs to
            // column i.
            for (int i = 1; i <= nColumns; i++)
            {
                // Uses the raw Value rather than the displayed Text, and empty cells become "" so
                // column positions stay aligned.
                allHeaders.Add(sheet.Cells[rowNumber, i].Value != null ? sheet.Cells[rowNumber, i].Value.ToString() : "");
            }
            this.ProtectSheet();
            return allHeaders;
        }

        private List<bool> GetModifiedColumnsFromRow(int rowNumber)
        {
            UnProtectSheet();
            List<bool> cellsModified = new List<bool>();
            int nColumns = this.FindLastColumn();
            // Entry i-1 corresponds to column i, matching the header list from GetDataFromRow.
            for (int i = 1; i <= nColumns; i++)
            {
                Excel.Range cell = sheet.Cells[rowNumber, i];
                cellsModified.Add(sheet.Cells[rowNumber, i].Interior.ColorIndex == 45);
            }
            this.ProtectSheet();
            return cellsModified;
        }
    }
}
