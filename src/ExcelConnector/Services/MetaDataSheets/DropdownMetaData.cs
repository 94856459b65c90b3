/*
 * Stores lists of dropdown values as rows on a metadata worksheet and returns an absolute
 * reference formula to each list's row. An in-memory map from an order-insensitive key of the
 * values to that reference is rebuilt from the sheet's used rows at construction, then extended by
 * CreateContent, which appends a new row only for value sets it has not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using Ninject;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ExcelConnector.Services.MetaDataSheets
{
    class DropdownMetaData : IDropdownMetaData
    {
        private const int FIRST_COLUMN_INDEX = 1;

        private readonly IECSheetsService ECSheetsService;
        private readonly IExcelApiFacade excelApiFacade;
        /// <summary>
        /// Maps a key from CreateDropdownsDataKey to a reference such as "=Sheet!$A$3:$C$3"; it
        /// must stay in step with the rows on the sheet.
        /// </summary>
        private Dictionary<string, string> mappedDropdownsData = new Dictionary<string, string>();

        [Inject]
        public DropdownMetaData(IECSheetsService ECSheetsService, IExcelApiFacade excelApiFacade)
        {
            this.ECSheetsService = ECSheetsService;
            this.excelApiFacade = excelApiFacade;
            // Loading existing rows first lets a reopened workbook reuse its rows instead of
            // appending duplicates.
            RecreateDropdownsData();
        }

        public string CreateContent(List<string> values)
        {
            var key = CreateDropdownsDataKey(values);
            // Order-insensitive: ["b","a"] hits the entry made for ["a","b"], though the row keeps
            // the order it was first written in.
            if (!mappedDropdownsData.ContainsKey(key))
            {
                var indexOfRow = GetLastFreeRow();
                var absoluteAdress = CreateAbsoluteAdress(indexOfRow, values.Count);
                mappedDropdownsData.Add(key, absoluteAdress);
                AddDataToSheet(indexOfRow, values);
            }

            return mappedDropdownsData[key];
        }
        /// <summary>
        /// create absolute adress like "=E_AdditionalData!A1:B1"
        /// </summary>
        /// <param name="indexOfRow">row index</param>
        /// <param name="lengthOfContent">count of values in the row</param>
        private string CreateAbsoluteAdress(int indexOfRow, int lengthOfContent)
        {
            var sheet = ECSheetsService.GetECSheet(SheetType.DropdownMetaData);
            Range firstCell = sheet.Cells[indexOfRow, FIRST_COLUMN_INDEX];
            Range lastCell = sheet.Cells[indexOfRow, lengthOfContent];
            var row = sheet.Range[firstCell, lastCell];
            return CreateRangeOfContent(row);
        }

        private string CreateRangeOfContent(Range range)
        {
            var sheet = ECSheetsService.GetECSheet(SheetType.DropdownMetaData);
            // Absolute A1 style, so a row 3 range across two columns becomes $A$3:$B$3 and the
            // reference does not shift when copied.
            string rangePath = range.get_Address(true, true, XlReferenceStyle.xlA1);
            return $"={sheet.Name}!{rangePath}";
        }

        private void AddDataToSheet(int indexOfRow, List<string> values)
        {
            var sheet = ECSheetsService.GetECSheet(SheetType.DropdownMetaData);
            Range firstCell = sheet.Cells[indexOfRow, FIRST_COLUMN_INDEX];
            Range lastCell = sheet.Cells[indexOfRow, values.Count];
            var row = sheet.Range[firstCell, lastCell];
            foreach (Range cell in row.Cells)
            {
                // Text format keeps Excel from converting values such as "001" or date-like
                // strings.
                cell.NumberFormat = "@";
                // The row starts at column 1, so column N holds values[N-1].
                cell.Value = values[cell.Column - 1];
            }
        }

        private void RecreateDropdownsData()
        {
            var sheet = ECSheetsService.GetECSheet(SheetType.DropdownMetaData);
            var usedRange = sheet.UsedRange;
            foreach (Range row in usedRange.Rows)
            {
                List<string> values = GetContentFromRow(row);
                if (values.Any())
                {
                    var key = CreateDropdownsDataKey(values);
                    string absoluteAdress = CreateAbsoluteAdress(row.Row, values.Count);
                    mappedDropdownsData.Add(key, absoluteAdress);
                }
            }
        }

        private string CreateDropdownsDataKey(List<string> values)
        {
            var newValue = values.ToList();
            newValue.Sort();
            // Each value is prefixed with its length, so ["ab","c"] and ["a","bc"] give different
            // keys. An empty list makes Aggregate throw.
            return newValue.Select(v => v?.Length + ":" + v).Aggregate((element1, element2) => element1 + element2);
        }

        private List<string> GetContentFromRow(Range row)
        { 
            var content = excelApiFacade.getRowsValueFromRange(row);
            // OfType drops empty cells, so a row with blanks yields only its filled values; a
            // fully empty row yields an empty list and is skipped by the caller.
            var result = content.OfType<object>().Select(o => o.ToString()).ToList();
            result = result.FindAll(item => item != null);
            return result;
        }

        /// <summary>
        /// the method is finding first free space for the header and values in the data metasheet
        /// </summary>
        /// <returns>the row index of row</returns>
        private int GetLastFreeRow()
        {
            var sheet = ECSheetsService.GetECSheet(SheetType.DropdownMetaData);
            var lastRow = sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, System.Reflection.Missing.Value).Row;
            // The last used row plus one: if data ends at row 4, the next list goes to row 5.
            return lastRow + 1;
        }
    }
}
