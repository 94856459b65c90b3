/*
 * Scans data rows from row 5 up to the first empty row found via column 3. In rows whose issueKey
 * cell has color index 35, it checks each cell colored 50 or 3: empty ones are recolored 3, their
 * column is unhidden and focus moves to them, while filled ones are recolored 50. After the scan,
 * one warning box is shown if any cell was empty.
 */
using System.Windows.Forms;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations;

public partial class IssueUtilsService : IIssueUtilsService
{
    public void MarkEmptyRequiredField()
    {
        var isEmptyField = false;
        var issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
        var firstEmptyRow = locationService.GetFirstEmptyRow(3);
        for (var rowIndex = 5; rowIndex < firstEmptyRow; ++rowIndex)
        {
            if (activeSheetService.Sheet.Cells[rowIndex, issueKeyColumn].Interior.ColorIndex == 35)
            {
                for (var columnIndex = 1; columnIndex <= locationService.FindLastColumn(3); ++columnIndex)
                {
                    var cell = (Range) activeSheetService.Sheet.Cells[rowIndex, columnIndex];
                    // Cells in other colors are skipped, so a cell flagged 3 earlier that is now
                    // filled returns to 50.
                    if (cell.Interior.ColorIndex != 50 && cell.Interior.ColorIndex != 3)
                        continue;
                    if (cell.Value == null)
                    {
                        cell.Interior.ColorIndex = 3;
                        cell.EntireColumn.Hidden = false;
                        isEmptyField = true;
                        // Each empty cell takes the focus in turn, so it ends on the last one
                        // found.
                        sheetService.SetFocusToCell(rowIndex, columnIndex);
                    }
                    else
                    {
                        cell.Interior.ColorIndex = 50;
                    }
                }
            }
        }

        if (!isEmptyField) return;
        MessageBox.Show(ExcelConnector.Translations.translate.IssueUtilsFillRedCells,
            ExcelConnector.Translations.translate.IssueUtilsValidationError, MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation);
    }
}
