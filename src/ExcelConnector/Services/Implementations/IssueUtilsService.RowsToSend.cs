/*
 * Returns, in ascending order, the indices of rows from 5 up to the first empty row whose issueKey
 * cell has fill colour index 36 or 35.
 */
using ExcelConnector.Services.Interfaces;
using System.Collections.Generic;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        public int[] GetIssueRowsToSend()
        {
            int keyColumnIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            int lastRow = locationService.GetFirstEmptyRow(3);

            List<int> rowsToSend = new List<int>();

            // The empty row itself is excluded, and if lastRow is 5 or less the returned array is
            // empty.
            for (int rowIndex = 5; rowIndex < lastRow; rowIndex++)
            {
                var rowsAreDifferent = activeSheetService.Sheet.Cells[rowIndex, keyColumnIndex].Interior
                    .ColorIndex == 36;
                if (rowsAreDifferent ||
                    activeSheetService.Sheet.Cells[rowIndex, keyColumnIndex].Interior.ColorIndex == 35)
                {
                    rowsToSend.Add(rowIndex);
                }
            }
            return rowsToSend.ToArray();
        }
    }
}
