/*
 * Checks rows from 5 onward whose issueKey cell has color index 35, recoloring each cell with
 * index 50 or 3: empty ones become 3, with their column unhidden and focused, and filled ones
 * become 50. One warning appears afterward if any cell was empty.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public void markEmptyRequiredField() {
            bool isEmptyField = false;
            int indexCol = GetIndexOfColumnByHeader("issueKey");
            // lastRow is computed once before the loop, and the row loop stops just before it.
            for (int lastRow = getFirstEmptyRow(4), indexRow = 5; indexRow < lastRow; indexRow++)
            {
                if (Convert.ToInt32(Sheet.Cells[indexRow, indexCol].Interior.ColorIndex) == 35) {
                    for (int i = 1; i <= FindLastColumn(4);i++ ) {
                        // Including index 3 lets a cell marked on an earlier run go back to 50
                        // once it is filled.
                        if(Convert.ToInt32(Sheet.Cells[indexRow, i].Interior.ColorIndex) == 50 || Convert.ToInt32(Sheet.Cells[indexRow, i].Interior.ColorIndex) == 3 ){
                        if (((dynamic)Sheet.Cells[indexRow, i]).Value == null)
                        {
                            Sheet.Cells[indexRow, i].Interior.ColorIndex = 3;
                            ((dynamic)Sheet.Cells[indexRow, i]).EntireColumn.Hidden = false;
                            isEmptyField = true;
                            // The last empty cell found gets the final focus call.
                            setFocusToCell(indexRow, i);
                        }
                        else {
                                Sheet.Cells[indexRow, i].Interior.ColorIndex = 50;
                        }
                        }
                    }
                }
            }
            // The flag yields one message per call, not one per empty cell.
            if (isEmptyField)
            {
            System.Windows.Forms.MessageBox.Show("Fields required for creating new issue are empty. Fill in red cells, please.", "Validation error.",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }


    }
}
