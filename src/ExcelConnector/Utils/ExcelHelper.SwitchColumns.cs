/*
 * Swaps two worksheet columns from row 3 down to the first empty row found from row 4, parking one
 * column in a spare column and then refitting the column widths.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Swaps the values of the target column and the selected column, using the first unused column as temporary storage
        /// </summary>
        private void switchColumns(int targetColumnIndex, int selectedColumnIndex)
        {
            // The column just after the last one found from row 4 serves as scratch space for the
            // swap.
            int usedColumnsCount = FindLastColumn(4) + 1;
            int firstEmptyRow = getFirstEmptyRow(4);

            // The target is parked first so that the next cut does not overwrite it; the third cut
            // then empties the scratch column again.
            Sheet.Range[Sheet.Cells[3, targetColumnIndex], Sheet.Cells[firstEmptyRow, targetColumnIndex]].Cut(Sheet.Range[Sheet.Cells[3, usedColumnsCount], Sheet.Cells[firstEmptyRow, usedColumnsCount]]);
            Sheet.Range[Sheet.Cells[3, selectedColumnIndex], Sheet.Cells[firstEmptyRow, selectedColumnIndex]].Cut(Sheet.Range[Sheet.Cells[3, targetColumnIndex], Sheet.Cells[firstEmptyRow, targetColumnIndex]]);
            Sheet.Range[Sheet.Cells[3, usedColumnsCount], Sheet.Cells[firstEmptyRow, usedColumnsCount]].Cut(Sheet.Range[Sheet.Cells[3, selectedColumnIndex], Sheet.Cells[firstEmptyRow, selectedColumnIndex]]);
            // Leaves the selection at the top of the column that now holds the selected data.
            Sheet.Cells[3, targetColumnIndex].Select();

            autoFitVisibleColumns();
        }
    }
}
