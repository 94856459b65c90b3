/*
 * Decides from fill colour indexes in the issue-key column whether the selection holds changed
 * rows, and which rows are marked for creation. Both methods find that column by its header and
 * read cells of the active sheet.
 */
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        public bool IsSelectedRangeChanged()
        {
            bool isChanged = false;
            int keyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
            // Only each selected cell's row matters, because the colour is read from that row's
            // key column, so any cell of a marked row counts.
            foreach (Microsoft.Office.Interop.Excel.Range range in activeSheetService.Sheet.Application.Selection)
            {
                if (activeSheetService.Sheet.Cells[range.Row, keyColumn].Interior.ColorIndex == 36 ||
                    activeSheetService.Sheet.Cells[range.Row, keyColumn].Interior.ColorIndex == 35)
                {
                    isChanged = true;
                    break;
                }
            }

            if (isChanged)
            {
                // The default button is No, so Enter keeps the changes and returns true; Yes
                // returns false, allowing a discard.
                DialogResult result = MessageBox.Show(translate.IssueUtilsDiscardChangesPlural, translate.IssueUtilsRefreshIssue, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    isChanged = false;
                }
                else if (result == DialogResult.No)
                {
                    isChanged = true;
                }
            }

            return isChanged;
        }

        public int[] GetIssueRowsToCreate()
        {
            int keyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
            List<int> rowsToCreate = new List<int>();
            // Rows 5 up to, but excluding, this first empty row are scanned; if it returns 9, rows
            // 5 to 8 are checked.
            int rowCount = locationService.GetFirstEmptyRow(3);
            for (int rowNumber = 5; rowNumber < rowCount; rowNumber++)
            {
                if (activeSheetService.Sheet.Cells[rowNumber, keyColumn].Interior.ColorIndex == 35)
                {
                    rowsToCreate.Add(rowNumber);
                }
            }

            // An empty array comes back when no row carries colour index 35.
            return rowsToCreate.ToArray();
        }
    }
}
