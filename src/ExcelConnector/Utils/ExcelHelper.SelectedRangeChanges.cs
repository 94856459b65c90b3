/*
 * Finds rows flagged by fill colour in the issueKey column. One method checks the current
 * selection and asks whether to discard flagged rows. The other lists rows with colour index 35
 * from row 5 up to the first empty row.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public bool detectChangesOnSelectedRangeAndConfirmChoice()
        {
            bool retVal = false;
            int _issueColumnIndex = GetIndexOfColumnByHeader("issueKey");

            // Each selected cell is mapped to its row's issueKey cell, so any column of a row
            // counts, and the first flagged row ends the loop.
            foreach (Range cell in Sheet.Application.Selection)
            {
                dynamic irStatus = Sheet.Cells[cell.Row, _issueColumnIndex];

                if(irStatus.Interior.ColorIndex == 36 || irStatus.Interior.ColorIndex == 35)
                {
                    retVal = true;
                    break;
                }
            }

            // True means the user answered No. Yes, or no flagged row, gives false.
            if (retVal)
            {
                DialogResult window = MessageBox.Show("Are you sure you want to discard your changes made to selected issues?", "Refresh Issue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (window == DialogResult.Yes)
                {
                    retVal = false;
                }
                else if (window == DialogResult.No)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        public int[] getIssueRowsToCreate()
        {
            int _issueColumnIndex = GetIndexOfColumnByHeader("issueKey");
            List<int> rowsToCreate = new List<int>();
            int firstRow = getFirstEmptyRow(4);
            // The loop stops before the row from getFirstEmptyRow(4), so it yields nothing when
            // that row is 5 or less.
            for (int rowNum = 5; rowNum < firstRow; rowNum++)
            {
                dynamic cell = Sheet.Cells[rowNum, _issueColumnIndex];
                // Only 35 counts here, while the selection check also accepts 36.
                if (cell.Interior.ColorIndex == 35)
                {
                    rowsToCreate.Add(rowNum);
                }
            }
            return rowsToCreate.ToArray();
        }
    }
}
