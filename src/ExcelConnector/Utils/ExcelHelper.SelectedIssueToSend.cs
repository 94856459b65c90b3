/*
 * Builds the issue to send from the first selected row, but only when its issueKey cell has fill
 * color index 36 or 35; otherwise returns null.
 */
using ExcelConnector.REST.Models;
namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public ExcelConnector.REST.Models.IssueToSend[] getIssueToSend()
        {

            Microsoft.Office.Interop.Excel.Range selection = (Microsoft.Office.Interop.Excel.Range)Sheet.Application.Selection;
            int col = GetIndexOfColumnByHeader( "issueKey");

            // Only the selection's first row is checked and sent; other selected rows are ignored.
            if(Sheet.Cells[selection.Row, col].Interior.ColorIndex == 36 || Sheet.Cells[selection.Row, col].Interior.ColorIndex == 35)
            {
                int[] rows = new int[] { selection.Row };
                return getIssuesFromSheet(rows);
            }
            return null;
        }
    }
}
