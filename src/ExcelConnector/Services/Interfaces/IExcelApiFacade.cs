/*
 * Declares reading a row Range's values as an untyped Array.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace ExcelConnector.Services.Interfaces
{
    public interface IExcelApiFacade
    {
        Array getRowsValueFromRange(Range row);
    }
}
