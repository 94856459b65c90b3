using System.Linq;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        /// <summary>
        /// Retrieve the selected issue details from the current sheet
        /// </summary>
        /// <param name="issueKey">issue key to send from dropdown</param>
        /// <returns>Issue details to send</returns>
        public IssueToSend[] GetIssueToSend(string issueKey)
        {
            var issueKeyIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            Range currentRow;
            if (string.IsNullOrEmpty(issueKey))
            {
                // Without a key, Selection is cast to Range, so this throws when the selection is
                // not cells, such as a chart or shape. With several cells selected, Row is the first
                // row of the block.
                currentRow = activeSheetService.Sheet.Application.Selection;
            }
            else
            {
                Range keyColumn = (Range)activeSheetService.Sheet.Columns[issueKeyIndex];
                currentRow = keyColumn.Find(issueKey, LookIn: XlFindLookIn.xlValues, LookAt: XlLookAt.xlWhole);
                if (currentRow == null)
                {
                    return null;
                }
            }
            // Only the two highlight colour indexes in the issue-key column mark a row as ready to
            // send. Any other fill, or none, returns null rather than an empty array.
            if ((activeSheetService.Sheet.Cells[currentRow.Row, issueKeyIndex].Interior.ColorIndex == 36) ||
                (activeSheetService.Sheet.Cells[currentRow.Row, issueKeyIndex].Interior.ColorIndex == 35))
            {
                // Only the one matched row is sent, as a one-element array.
                int[] selectedRows = {currentRow.Row};
                return GetIssuesFromSheet(selectedRows);
            }
            // The row comes from the issueKey argument, or from the selection when no key is given.
            return null;
        }

        /// <summary>
        /// Retrieves the issue of the selected row from the current sheet if that row is highlighted
        /// </summary>
        /// <returns>An array containing the selected issue details</returns>
        public IssueToSend[] GetIssueToSend()
        {
            Range currentRow = activeSheetService.Sheet.Application.Selection;
            var issueKeyIndex = locationService.GetIndexOfColumnByHeader("issueKey");
            if ((activeSheetService.Sheet.Cells[currentRow.Row, issueKeyIndex].Interior.ColorIndex == 36) ||
                (activeSheetService.Sheet.Cells[currentRow.Row, issueKeyIndex].Interior.ColorIndex == 35))
            {
                int[] selectedRows = {currentRow.Row};
                return GetIssuesFromSheet(selectedRows);
            }
            return null;
        }
    }
}
