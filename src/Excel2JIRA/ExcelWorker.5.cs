using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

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
                bz(this, new StartChangesEventArgs(target));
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
    }
}
