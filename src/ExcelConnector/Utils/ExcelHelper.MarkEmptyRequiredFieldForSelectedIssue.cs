/*
 * Checks the selected row for required cells left empty, but only when its issueKey cell has
 * colour index 35. Required cells are those coloured 50 or 3: empty ones turn 3, their column is
 * unhidden and focused, and filled ones go back to 50. One warning follows if any were empty.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;
using ExcelConnector.Utils;
using System.Windows.Forms;
using System;
using Newtonsoft.Json;
using ErrorType = ExcelConnector.enums.ErrorType;
using ExcelConnector.UIForms;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public void markEmptyRequiredFieldForSelectedIssue()
        {

            // Row gives the first row of the selection, so a multi-row selection checks only its
            // top row.
            Microsoft.Office.Interop.Excel.Range currentCell = Sheet.Application.Selection;
            bool isErrorOccurred = false;

            if (Sheet.Cells[currentCell.Row, GetIndexOfColumnByHeader("issueKey")].Interior.ColorIndex == 35)
            {
                for (int j = 1; j <= FindLastColumn(4); j++)
                {
                    // Accepting 3 too lets a cell flagged on an earlier run be rechecked and
                    // restored once filled.
                    if (Sheet.Cells[currentCell.Row, j].Interior.ColorIndex == 50 || Sheet.Cells[currentCell.Row, j].Interior.ColorIndex == 3)
                    {
                        if (Sheet.Cells[currentCell.Row,j].Value==null)
                        {
                            Sheet.Cells[currentCell.Row, j].Interior.ColorIndex = 3;
                            Sheet.Cells[currentCell.Row, j].EntireColumn.Hidden = false;
                            isErrorOccurred = true;
                            // Focus moves on each empty cell, so it ends on the rightmost one.
                            setFocusToCell(currentCell.Row,j);
                            
                        }
                        else
                        {
                            Sheet.Cells[currentCell.Row, j].Interior.ColorIndex = 50;

                        }
                        
                    }
                    
                }
               
            }
            
            if (isErrorOccurred)
                MessageBox.Show("Fields required for creating new issue are empty. Fill red cells, please.", "Validation error.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
