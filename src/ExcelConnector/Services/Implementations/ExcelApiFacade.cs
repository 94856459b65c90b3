/*
 * Reads a range's cell values as an array: a multi-cell range already yields an array, a single
 * cell's value becomes a one-element string array, and an empty single cell an empty array.
 */
using System;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    public class ExcelApiFacade : IExcelApiFacade
    {
        public Array getRowsValueFromRange(Range row)
        {
            var values = row.Cells.Value;
            if (values == null || row.Cells.Value is Array)
            {
                return row.Cells.Value as Array ?? new string[0];
            }
            else
            {
                return new string[]{Convert.ToString(row.Cells.Value)};
            }
        }
    }
}
