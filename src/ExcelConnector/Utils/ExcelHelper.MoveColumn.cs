/*
 * Finds a worksheet row by its issue key, and moves the selected column past its nearest visible
 * neighbour. The row search reads the column headed "issueKey" from row 5 down and stops at the
 * first empty cell. The column move works only on a single-column selection and swaps the columns
 * through switchColumns. Sheet event handling is switched off during the move and back on
 * afterwards, and column locations are read again at the end.
 */
using Excel = Microsoft.Office.Interop.Excel;
using ExcelConnector.REST.Models;
using ExcelConnector.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using ExcelConnector.REST.REST;
using ExcelConnector.Extensions;
using ExcelConnector.REST;
using Microsoft.Office.Interop.Excel;
using ExcelConnector.Utils;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Returns the first matching row, or -1 once an empty cell ends the scan; rows above 5 are
        /// never examined.
        /// </summary>
        private int getRowNumberByIssueKey(string issueKey)
        {
            try
            {
                int columnNumber = GetIndexOfColumnByHeader("issueKey");
                bool isError = true;
                int rowNumber = 5;
                List<string> map = new List<string>();
                while (isError)
                {
                    // A cell value that is not a string can make the comparison or IsNullOrEmpty
                    // throw, so this case is handled in the catch below instead of ending the
                    // scan.
                    try
                    {
                        if (Sheet.Cells[rowNumber, columnNumber].Value == issueKey)
                        {
                            return rowNumber;
                        }
                        if (String.IsNullOrEmpty(Sheet.Cells[rowNumber, columnNumber].Value))
                        {
                            isError = false;
                        }
                    }
                    catch (Exception)
                    {
                        // The string form of the value is compared, so a numeric cell can still
                        // match; a non-matching cell is logged and skipped.
                        if ((Convert.ToString(Sheet.Cells[rowNumber, columnNumber].Value) == issueKey))
                        {
                            return rowNumber;
                        }
                        log.Error("Invalid issue key: " + Sheet.Cells[rowNumber, columnNumber].Value);
                    }
                    rowNumber = rowNumber + 1;
                }
                return -1;

            }
            catch (Exception e)
            {
                log.Error("Error during searching for issue key: " + e.Message);
                log.ErrorStackTrace(e);
                throw e;
            }
        }

        public void moveColumn(bool moveRight)
        {
            disableEventHandlerOnSheet();
            try
            {
            // The selection is cast to a Range, so it is assumed to be cells.
            Excel.Range selectedRange = Sheet.Application.Selection;
            if (selectedRange.Columns.Count == 1)
            {
                if (moveRight)
                {
                    if (selectedRange.Column >= 1)
                    {
                        if (selectedRange.Column < FindLastColumn(4))
                        {
                            List<Column> columns = getColumnsData();
                            // Index i in columns stands for sheet column i+1. For example, with
                            // column 3 selected, i starts at 2, so columns[3] is sheet column 4;
                            // if that is hidden and column 5 is visible, columns 5 and 3 are
                            // swapped.
                            for (int i = selectedRange.Column - 1; i < FindLastColumn(4) - 1; i++)
                            {
                                if ((columns[i + 1].IsVisible))
                                {
                                    switchColumns(i + 2, selectedRange.Column);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (selectedRange.Column > 1)
                    {
                        if (selectedRange.Column <= FindLastColumn(4))
                        {
                            List<Column> columns = getColumnsData();
                            // Walking left, columns[i-1] is sheet column i. With column 4
                            // selected, column 3 is tried first, then column 2.
                            for (int i = selectedRange.Column - 1; i > 0; i--)
                            {
                                if ((columns[i - 1].IsVisible))
                                {
                                    switchColumns(i, selectedRange.Column);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("You must select 1 column.");
            }
            getColumnLocations();
            }
            finally
            {
                // Runs even if the move throws, so the handler removed at the start is always
                // restored.
                addEventHandlerToSheet();
            }
        }
    }
}
