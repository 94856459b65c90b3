/*
 * Adds, removes and reorders data columns on the worksheet while keeping
 * ExcelPopulator.CanWrapText in step with the sheet's columns. CanWrapText holds one flag per
 * column and is indexed from zero. Each public operation unprotects the sheet and protects it
 * again at the end. The move helpers do the same, so callers unprotect again after calling them.
 * Moves swap only rows 4 through one above the last row, parking one block in the empty column
 * past the last column while the neighbour is cut across. Removal swaps a column in the first or
 * last position inward before deleting it, and addition uses a swap to put each new column last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Excel2JIRA;
using Newtonsoft.Json.Linq;
using Excel2JIRA.Constants;

namespace Excel2JIRA
{
    partial class ExcelWorker
    {
        /// <summary>
        /// The zero-based CanWrapText positions to drop are collected before any column is moved or
        /// deleted. lastcol and lastrow are read only once, here. Each header is looked up again
        /// inside the second loop because earlier deletions shift later columns left.
        /// </summary>
        public void RemoveSelectedColumns(List<string> selectedItems)
        {
            UnProtectSheet();
            int lastcol = FindLastColumn();
            int lastrow = FindLastRow();
            List<int> colNums = new List<int>();
            foreach (var item in selectedItems)
            {
                var index = GetIndexOfColumnByHeader(item); ;
                colNums.Add(index - 1);
            }
            foreach (var item in selectedItems)
            {
                try
                {
                    UnProtectSheet();
                    var index = GetIndexOfColumnByHeader(item);
                    ExcelConstants.SetHeaderUnavailable(item);
                    // A column in the last position is swapped with its left neighbour, and one in
                    // the first position with its right neighbour. The deletion then targets the
                    // neighbouring position. For example, with lastcol 6 a header at 6 moves to 5,
                    // and column 5 is deleted.
                    if (index == lastcol) //need to move it left
                    {
                        MoveColumnLeft(index);
                        index = index - 1;
                    }
                    if (index == 1)
                    {
                        MoveColumnRight(index);
                        index = index + 1;
                    }
                    UnProtectSheet();
                    // The delete covers rows 1 to lastrow, header rows included, unlike the moves.
                    // A failure for one header is shown in a message box, and the loop goes on
                    // with the next header.
                    Excel.Range range = sheet.Range[sheet.Cells[1, index], sheet.Cells[lastrow, index]];
                    range.Delete();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message + "\n" + e.StackTrace);
                }
            }
            sheet.Columns.AutoFit();
            ProtectSheet();
            // The new array is shorter by the number of selected headers and copies the surviving
            // flags in order. For example, five flags with colNums {1,3} keep entries 0, 2 and 4.
            var newCanWrap = new bool[InstanceManager.Instance.ExcelPopulator.CanWrapText.Length - colNums.Count];
            var j =0;
            for (var i = 0; i < InstanceManager.Instance.ExcelPopulator.CanWrapText.Length; i++)
            {
                if (!colNums.Contains(i))
                {
                    newCanWrap[j++] = InstanceManager.Instance.ExcelPopulator.CanWrapText[i];
                }
            }
            InstanceManager.Instance.ExcelPopulator.CanWrapText = newCanWrap;
        }

        /// <summary>
        /// Inserting at the last column shifts that column right and leaves an empty column before
        /// it. The header goes into row 4 of that column, and the swap then places it after the old
        /// last column. A trailing '*' is stripped from the cell text but kept in the name given to
        /// SetHeaderAvailable. An empty string would throw on the last-character check.
        /// </summary>
        public void AddSelectedColumns(List<string> selectedItems)
        {
            UnProtectSheet();
            foreach (var item in selectedItems)
            {
                Excel.Range lastCol = sheet.Columns[FindLastColumn()];
                lastCol.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, true);
                if (item[item.Length - 1] != '*')
                    sheet.Cells[4, FindLastColumn() - 1].Value = item;
                else
                    sheet.Cells[4, FindLastColumn() - 1].Value = item.Substring(0,item.Length-1);
                MoveColumnRightKeepingWrapFlags(FindLastColumn() - 1);
                // MoveColumnRightKeepingWrapFlags protects the sheet again, which turns the events back on.
                UnProtectSheet();
                ExcelConstants.SetHeaderAvailable(item);
            }
            InstanceManager.Instance.ExcelPopulator.RefreshSheetNew();
            sheet.Columns.AutoFit();
            ProtectSheet();
            //calculate CanWrapText:
            InstanceManager.Instance.ExcelPopulator.CanWrapText =
                InstanceManager.Instance.JiraConnector.CanWrapText(GetAllHeadersEnglish().ToArray());
        }

        /// <summary>
        /// Acts only when the selected column has a right neighbour. It then selects the cell one
        /// column further right, so the selection follows the moved data.
        /// </summary>
        public void MoveColumnRight()
        {
            UnProtectSheet();
            int colNum = Globals.Mainframe.Application.Selection.Column;
            if (colNum > 0 && colNum < FindLastColumn())
            {
                MoveColumnRight(colNum);

                sheet.Cells[Globals.Mainframe.Application.Selection.Row, (Globals.Mainframe.Application.Selection.Column) + 1].Select();
            }
            ProtectSheet();
        }

        /// <summary>
        /// Three cuts swap rows 4 to lastRow-1 of colNum and colNum+1, with column lastCol+1 as
        /// scratch space. Rows above 4 and the last row stay put. The scratch range is built again
        /// before the final cut.
        /// </summary>
        public void MoveColumnRight(int colNum)
        {
            UnProtectSheet();
            int lastCol = FindLastColumn();
            int lastRow = FindLastRow();
            Excel.Range colMoved = sheet.Range[
                sheet.Cells[4, colNum], sheet.Cells[lastRow - 1, colNum]
                ];
            Excel.Range colAfter = sheet.Range[
                sheet.Cells[4, colNum + 1], sheet.Cells[lastRow - 1, colNum + 1]
                ];
            Excel.Range colTemp = sheet.Range[
                sheet.Cells[4, lastCol + 1], sheet.Cells[lastRow - 1, lastCol + 1]
                ];
            colMoved.Cut(colTemp);
            colAfter.Cut(sheet.Range[
                    sheet.Cells[4, colNum], sheet.Cells[lastRow - 1, colNum]
                    ]);
            colTemp = sheet.Range[
                sheet.Cells[4, lastCol + 1], sheet.Cells[lastRow - 1, lastCol + 1]
                ];
            colTemp.Cut(sheet.Range[
                    sheet.Cells[4, colNum + 1], sheet.Cells[lastRow - 1, colNum + 1]
                    ]);
            sheet.Columns.AutoFit();
            ProtectSheet();
            
            //flip can Wrap
            int index = colNum - 1, index2 = colNum;
            var tmp = InstanceManager.Instance.ExcelPopulator.CanWrapText[index2];
            var tmp2 = InstanceManager.Instance.ExcelPopulator.CanWrapText[index];
            InstanceManager.Instance.ExcelPopulator.CanWrapText[index2] = tmp2;
            InstanceManager.Instance.ExcelPopulator.CanWrapText[index] = tmp;
        }

        //doenst flip canWrap
        public void MoveColumnRightKeepingWrapFlags(int colNum)
        {
            // Same three-cut swap as MoveColumnRight(int), without touching CanWrapText, for
            // AddSelectedColumns, which recomputes all flags after its insertions.
            UnProtectSheet();
            int lastCol = FindLastColumn();
            int lastRow = FindLastRow();
            Excel.Range colMoved = sheet.Range[
                sheet.Cells[4, colNum], sheet.Cells[lastRow - 1, colNum]
                ];
            Excel.Range colAfter = sheet.Range[
                sheet.Cells[4, colNum + 1], sheet.Cells[lastRow - 1, colNum + 1]
                ];
            Excel.Range colTemp = sheet.Range[
                sheet.Cells[4, lastCol + 1], sheet.Cells[lastRow - 1, lastCol + 1]
                ];
            colMoved.Cut(colTemp);
            colAfter.Cut(sheet.Range[
                    sheet.Cells[4, colNum], sheet.Cells[lastRow - 1, colNum]
                    ]);
            colTemp = sheet.Range[
                sheet.Cells[4, lastCol + 1], sheet.Cells[lastRow - 1, lastCol + 1]
                ];
            colTemp.Cut(sheet.Range[
                    sheet.Cells[4, colNum + 1], sheet.Cells[lastRow - 1, colNum + 1]
                    ]);
            sheet.Columns.AutoFit();
            ProtectSheet();
        }

        /// <summary>
        /// Requires a left neighbour, so columns 2 through the last can move.
        /// </summary>
        public void MoveColumnLeft()
        {
            UnProtectSheet();
            int colNum = Globals.Mainframe.Application.Selection.Column;
            if (colNum > 1 && colNum <= FindLastColumn())
            {
                MoveColumnLeft(colNum);

                sheet.Cells[Globals.Mainframe.Application.Selection.Row, (Globals.Mainframe.Application.Selection.Column)-1].Select();
            }
            ProtectSheet();
        }

        /// <summary>
        /// The last row and last column are read again at every step instead of once. After the
        /// first cut, the scratch range is taken at whatever column FindLastColumn then reports.
        /// The left neighbour is cut into colNum, and the scratch block back into colNum-1.
        /// </summary>
        public void MoveColumnLeft(int colNum)
        {
            UnProtectSheet();
            Excel.Range colMoved = sheet.Range[
                    sheet.Cells[4, colNum], sheet.Cells[FindLastRow() - 1, colNum]
                    ];
            Excel.Range colBefore = sheet.Range[
                    sheet.Cells[4, colNum - 1], sheet.Cells[FindLastRow() - 1, colNum - 1]
                    ];
            Excel.Range colTemp = sheet.Range[
                    sheet.Cells[4, FindLastColumn() + 1], sheet.Cells[FindLastRow() - 1, FindLastColumn() + 1]
                    ];
            colMoved.Cut(colTemp);
            colTemp = sheet.Range[
                    sheet.Cells[4, FindLastColumn()], sheet.Cells[FindLastRow() - 1, FindLastColumn()]
                    ];
            colBefore.Cut(sheet.Range[
                    sheet.Cells[4, colNum], sheet.Cells[FindLastRow() - 1, colNum]
                    ]);
            colTemp.Cut(sheet.Range[
                    sheet.Cells[4, colNum - 1], sheet.Cells[FindLastRow() - 1, colNum - 1]
                    ]);
            sheet.Columns.AutoFit();
            ProtectSheet();
            //flip the values of CanWrapText:
            var index2 = colNum - 2;
            var index = colNum - 1;
            var tmp = InstanceManager.Instance.ExcelPopulator.CanWrapText[index];
            var tmp2 = InstanceManager.Instance.ExcelPopulator.CanWrapText[index2];
            InstanceManager.Instance.ExcelPopulator.CanWrapText[index] = tmp2;
            InstanceManager.Instance.ExcelPopulator.CanWrapText[index2] = tmp;
        }
    }
    
}
