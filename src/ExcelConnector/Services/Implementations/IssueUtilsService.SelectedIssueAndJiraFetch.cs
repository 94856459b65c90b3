/*
 * Holds two unrelated helpers on the issue service. One re-checks the selected row, using cell
 * color indexes both to pick which cells to test and to record the result. The other sorts issue
 * keys by whether the edit meta file knows them, then passes both groups to the API facade in one
 * call.
 */
using ExcelConnector.Api;
using ExcelConnector.Models.Issues;
using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using TimeZoneConverter;
using log4net;

namespace ExcelConnector.Services.Implementations
{
    public partial class IssueUtilsService : IIssueUtilsService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void MarkEmptyRequiredFieldForSelectedIssue()
        {
            Range range = activeSheetService.Sheet.Application.Selection;
            bool changed = false;
            int issueKeyColumn = locationService.GetIndexOfColumnByHeader("issueKey");
            // Only the first row of the selection is checked, and only when its issue key cell has
            // color index 35.
            if (activeSheetService.Sheet.Cells[range.Row, issueKeyColumn].Interior.ColorIndex == 35)
            {
                for (int i = 1; i <= locationService.FindLastColumn(SectionIndexes.Attribute); i++)
                {
                    // Only cells colored 50 or 3 are tested, so other cells keep their color.
                    if (activeSheetService.Sheet.Cells[range.Row, i].Interior.ColorIndex == 50 || activeSheetService.Sheet.Cells[range.Row, i].Interior.ColorIndex == 3)
                    {
                        // Empty cells get index 3 and their column is unhidden; filled ones return
                        // to 50. Focus ends on the last empty cell found.
                        if (activeSheetService.Sheet.Cells[range.Row, i].Value == null)
                        {
                            activeSheetService.Sheet.Cells[range.Row, i].Interior.ColorIndex = 3;
                            activeSheetService.Sheet.Cells[range.Row, i].EntireColumn.Hidden = false;
                            changed = true;
                            this.sheetService.SetFocusToCell(range.Row, i);
                        }
                        else
                        {
                            activeSheetService.Sheet.Cells[range.Row, i].Interior.ColorIndex = 50;
                        }
                    }
                }
            }
            // The message shows once, after the scan, and only if an empty cell was found.
            if (changed)
            {
#pragma warning disable S3878
                MessageBox.Show(Translations.translate.IssueUtilsFillRedCells, Translations.translate.IssueUtilsValidationError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
#pragma warning restore S3878
            }
        }

        public List<Issue> GetIssuesFromJira(List<string> issueKeys, bool refreshAssignableUsersPerProject = false)
        {
            List<string> recognizedIssues = new List<string>();
            List<string> unrecognizedIssues = new List<string>();

            // Each key goes into exactly one list, keeping input order and duplicates.
            issueKeys.ForEach(issueKey =>
            {
                if (metaService.IsIssueKeyInEditMetaFile(issueKey))
                {
                    recognizedIssues.Add(issueKey);
                }
                else
                {
                    unrecognizedIssues.Add(issueKey);
                }
            });

            return apiFacade.GetIssues(recognizedIssues, unrecognizedIssues, refreshAssignableUsersPerProject);
        }
    }
}
