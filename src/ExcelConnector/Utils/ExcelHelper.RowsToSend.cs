/*
 * Returns the row numbers, from row 5 up to the first empty row, whose issue-key cell fill color
 * index is 36 or 35.
 */
using System.Collections.Generic;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        private void setFocusToCell(int rowIndex, int columnIndex) { Sheet.Cells[rowIndex,columnIndex].Select(); }

        public int[] getIssueRowsToSend()
        {
            int colIdxOfIssueKey = this.GetIndexOfColumnByHeader("issueKey");
            List<int> res = new List<int>();
            int firstEmptyRow = this.getFirstEmptyRow(4);
            // Rows above 5 are never scanned, and if the first empty row is 5 or earlier the
            // result is an empty array.
            for (int j = 5; j < firstEmptyRow; j++)
            {
                if (Sheet.Cells[j, colIdxOfIssueKey].Interior.ColorIndex == 36 || Sheet.Cells[j, colIdxOfIssueKey].Interior.ColorIndex == 35)
                {
                    res.Add(j);
                }
            }
            return res.ToArray();
        }
    }
}
