using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Excel2JIRA.Constants;
using Excel2JIRA.Log;

namespace Excel2JIRA
{
    internal partial class ExcelWorker
    {
        void UnchangeRowColor(Range target)
        {
            UnProtectSheet();
            int row = target.Row;
            int endColumn = FindLastColumn();
            int count = 0;
            for (int i = 1; i <= endColumn; i++)
            {
                // Counts the other cells in this row still coloured 45; the edited cell is left
                // out of the count.
                if (sheet.Cells[row, i].Interior.ColorIndex == 45 && i != target.Column)
                {
                    count++;
                }
            }
            target.Font.Bold = false;
            // If any other cell is still marked, only this cell changes to 44; otherwise the whole
            // row goes back to 2.
            if (count > 0)
            {
                target.Interior.ColorIndex = 44;
            }
            else if (target.Interior.ColorIndex != 2)
            {
                for (int i = 1; i <= FindLastColumn(); i++)
                    sheet.Cells[target.Row, i].Interior.ColorIndex = 2;
            }

            ProtectSheet();
        }

        void SheetChange(Range target)
        {
            sheet.Type.GetType().GetEvents();

            if (!EventFlag.Instance.SkipEditEvent)
                StartChanges?.Invoke(this, new StartChangesEventArgs(target));
        }

        public void ChangesEventHandler(object sender, StartChangesEventArgs args)
        {
            if (!EventFlag.Instance.EventTriggered)
            {
                Range TargetRange = args.Target;
                for (int i = 0; i < TargetRange.Rows.Count; i++)
                {
                    if (i > FindLastRow())
                        break;
                    for (int j = 0; j < TargetRange.Columns.Count; j++)
                    {
                        if (j > FindLastRow())
                            break;
                        // Range.Cells is 1-based, hence the +1 on both loop indices.
                        Range valueRange = TargetRange.Cells[i + 1, j + 1];
                        Worksheet_Changed(valueRange);
                    }
                }
            }
            else
            {
                // A set flag skips exactly one change event, then clears itself.
                EventFlag.Instance.EventTriggered = false;
            }
        }

        /// <summary>
        /// Tracks the user's edits of the given sheet: a new selection remembers the value of the
        /// selected cell, and a change raises StartChanges, which ChangesEventHandler passes on
        /// cell by cell to Worksheet_Changed.
        /// </summary>
        public void ConnectSheetEvents(Worksheet target)
        {
            changeHandler = new DocEvents_ChangeEventHandler(SheetChange);
            target.Change += changeHandler;
            target.SelectionChange += new DocEvents_SelectionChangeEventHandler(Worksheet_SelectionChanged);
            StartChanges += new StartChangesEventHandler(ChangesEventHandler);
        }

        /// <summary>
        /// Handles the user's edit of one cell of an issue row. A new status is applied in JIRA
        /// through ChangeStatus. An estimate or time spent must read like "1w 2d 3h 30m", or the old
        /// value comes back. Any other edit that changes the value marks the cell and its row as
        /// changed, to be sent later.
        /// </summary>
        private void Worksheet_Changed(Range target)
        {
            try
            {
                // Only the issue rows are tracked: below the header row and above the last used row.
                if (target.Row <= ExcelConstants.HEADER_ROW || target.Row >= FindLastRow())
                {
                    return;
                }

                string header = Convert.ToString(sheet.Cells[ExcelConstants.HEADER_ROW, target.Column].Value);
                string field = ExcelConstants.LocaleUserFields.ContainsKey(header) ? ExcelConstants.LocaleUserFields[header] : header;
                string newValue = Convert.ToString(target.Value);

                if (field == ExcelConstants.STATUS_HEADER)
                {
                    ChangeStatus(target);
                }
                else if ((field == ExcelConstants.ORIGINAL_ESTIMATE_HEADER || field == ExcelConstants.REMAINING_ESTIMATE_HEADER
                    || field == ExcelConstants.TIME_SPENT_HEADER) && !ValidateEstimate(newValue))
                {
                    MessageBox.Show("\"" + newValue + "\" is not a valid time. Use weeks, days, hours and minutes, for example 1w 2d 3h 30m.");
                    UnProtectSheet();
                    target.Value = oldCellValue;
                    ProtectSheet();
                }
                else if (newValue != oldCellValue)
                {
                    ChangeRowColor(target);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR28: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR28ST: " + e.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR28: " + e.Message);
                Mainframe.summaryForm.printMessage(e.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }
    }
}
