using System;
using System.Collections.Generic;
using System.Reflection;
using Excel2JIRA.Constants;
using Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    /// <summary>
    /// Class used to create operations on worksheet, making a bridge from application and a worksheet
    /// </summary>
    internal partial class ExcelWorker
    {
        /// <summary>
        /// Gets list of data contained in sheet rows
        /// </summary>
        /// <returns>2D string list with data contained in sheet rows</returns>
        public List<KeyValuePair<List<string>, int>> GetChangedSheetData()
        {
            List<KeyValuePair<List<string>, int>> data = new List<KeyValuePair<List<string>, int>>();

            int lastRow = this.FindLastRow();

            // Data starts at row 5 and the row returned by FindLastRow is never read. SortSheet
            // and FilterSheet likewise stop at FindLastRow() - 1.
            for (int i = 5; i < lastRow; i++)
            {
                // A row counts as changed when its first cell's fill colour index is anything
                // other than 2. The row number is kept with the data so results can be matched
                // back to sheet rows.
                if (this.sheet.Cells[i, 1].Interior.ColorIndex != 2)
                {
                    KeyValuePair<List<string>, int> rowData = new KeyValuePair<List<string>, int>(GetDataFromRow(i), i);
                    data.Add(rowData);
                }
            }

            return data;
        }

        /// <summary>
        /// Gets list of data contained in sheet columns
        /// </summary>
        /// <returns>2D string list with data modified in sheet columns</returns>
        public List<KeyValuePair<List<bool>, int>> GetChangedSheetColumns()
        {
            List<KeyValuePair<List<bool>, int>> data = new List<KeyValuePair<List<bool>, int>>();

            int lastRow = this.FindLastRow();

            for (int i = 5; i < lastRow; i++)
            {
                if (this.sheet.Cells[i, 1].Interior.ColorIndex != 2)
                {
                    // Uses the same row test as GetChangedSheetData, so both lists pair up by row
                    // number.
                    KeyValuePair<List<bool>, int> rowData = new KeyValuePair<List<bool>, int>(GetModifiedColumnsFromRow(i), i);
                    data.Add(rowData);
                }
            }

            return data;
        }

        /// <summary>
        /// Sorts sheet by a required column in required order
        /// </summary>
        /// <param name="columnNumber">Index of column that will be used as key column for sorting</param>
        /// <param name="flag">Descending/Ascending sorting flag</param>
        public void SortSheet(int columnNumber, bool flag)
        {
            //Sheet should be unprotected before sorting, in order to avoid errors
            this.UnProtectSheet();

            // The range starts at header row 4. XlYesNoGuess.xlYes below keeps that row out of the
            // sort.
            Range range = this.sheet.Range[this.sheet.Cells[4, 1], this.sheet.Cells[this.FindLastRow() - 1, this.FindLastColumn()]];

            // A true flag sorts descending and false sorts ascending.
            if (flag)
                range.Sort(range.Columns[columnNumber, Type.Missing], XlSortOrder.xlDescending, Type.Missing, Type.Missing, XlSortOrder.xlDescending, Type.Missing, XlSortOrder.xlDescending, XlYesNoGuess.xlYes, Type.Missing, false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
            else
                range.Sort(range.Columns[columnNumber, Type.Missing], XlSortOrder.xlAscending, Type.Missing, Type.Missing, XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlYes, Type.Missing, false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);

            this.ProtectSheet();
        }

        /// <summary>
        /// Gets the filter word
        /// </summary>
        public string FilterWord
        {
            get { return filterWord; }
        }

        /// <summary>
        /// Gets the filter column index, starting with 1
        /// </summary>
        public int FilterColumn
        {
            get { return filterColumn; }
        }

        /// <summary>
        /// Filters the table by a required column using filter word
        /// </summary>
        /// <param name="columnNumber">Index of column that will be filtered, starting with 1</param>
        /// <param name="search">Filter word</param>
        public void FilterSheet(int columnNumber, string search)
        {
            filterColumn = columnNumber;
            filterWord = search;
            this.UnProtectSheet();
            // Bounds are recorded before the old filter is removed and the new one applied.
            lastColumnWithFilterActive = this.FindLastColumn();
            lastRowWithFilterActive = this.FindLastRow();
            // Any existing AutoFilter is switched off first, so only the new criterion stays
            // active.
            if (this.sheet.AutoFilterMode)
            {
                this.sheet.AutoFilterMode = false;
            }
            Range range = this.sheet.Range[this.sheet.Cells[4, 1], this.sheet.Cells[this.FindLastRow() - 1, lastColumnWithFilterActive]];
            // A column number past the last column falls back to column 1. Wrapping the word in
            // "*" matches cells that contain it anywhere.
            range.AutoFilter((columnNumber > lastColumnWithFilterActive ? 1 : columnNumber), ("*" + search + "*"), XlAutoFilterOperator.xlAnd, Type.Missing, false);
            this.ProtectSheet();
        }

        /// <summary>
        /// Filters the table by key issue column using the given search keyword
        /// </summary>
        /// <param name="search"></param>
        public void FilterSheetAfterIssueCreation(string search)
        {
            // The key column is found through its localized header text rather than a fixed index.
            FilterSheet(GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]), search);
        }

        /// <summary>
        /// Delete filter in order to display all the sheet fields
        /// </summary>
        public void DeleteFilter()
        {
            this.UnProtectSheet();
            // Turning AutoFilterMode off removes the filter and shows every row again.
            this.sheet.AutoFilterMode = false;
            this.ProtectSheet();
        }

        /// <summary>
        /// Gets if filter is active
        /// </summary>
        public bool IsFilterActive
        {
            get { return this.sheet.AutoFilterMode; }
        }

        /// <summary>
        /// Gets if sheet is new or not
        /// </summary>
        public bool IsNewSheet
        {
            // Bold in cell (2,1) is the marker that SetSheetAsRefreshed sets, so a sheet without
            // it counts as new.
            get { return !this.sheet.Cells[2, 1].Font.Bold; }
        }

        /// <summary>
        /// Unlocks protection of refreshable cells, mark them as unmodified
        /// and again lock them
        /// </summary>
        public void SetSheetAsRefreshed()
        {
            //Sheet can be unprotected for macro actions
            this.UnProtectSheet();

            //Marks the first cell of the second row as bold, so the sheet is no longer considered new
            this.sheet.Cells[2, 1].Font.Bold = true;

            //Second row is locked and the sheet is protected again
            this.sheet.Range[this.sheet.Cells[2, 1], this.sheet.Cells[2, this.FindLastColumn()]].Locked = true;
            this.ProtectSheet();
        }
    }
}
