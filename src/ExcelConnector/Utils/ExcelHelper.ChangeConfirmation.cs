/*
 * Decides whether a refresh may throw away edits by reading the interior colour index of issue-key
 * cells, where 36 or 35 counts as an unsaved change. One method scans every data row of the sheet
 * from row 5, and the other checks only the row found for one issue key. When a marked cell is
 * found, the user gets a Yes/No prompt. Both methods return true only when the user answers No,
 * and false when nothing is marked or the user agrees to discard.
 */
using System.Linq;
using System.Windows.Forms;
using ExcelConnector.Classes.Model;
using ExcelConnector.Classes.Ui.Views.Modal;
using ExcelConnector.Constants;
using ExcelConnector.Exceptions;
using ExcelConnector.SharedClasses.Api;
using ExcelConnector.SharedClasses.Config;
using ExcelConnector.SharedClasses.Ui;
using ExcelConnector.SharedClasses.Utils;
using Microsoft.Office.Interop.Excel;
using ExcelConnector.SharedClasses.Exceptions;
using log4net;
using ExcelConnector.Classes.Api.Http;
using ExcelConnector.Controls;
using Microsoft.Office.Tools;
using ExcelConnector.Controls.Renderer;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        public bool detectChangesOnSheetAndConfirmChoice() 
        {
            bool unsavedChangesFlag = false;

            // With no columns there is nothing to check, so false is returned and no prompt is
            // shown.
            if (!sheetHasAnyColumns())
            {
                return false;
            }

            DialogResult dialogResult;
            int issueKeyColumnIndex = GetIndexOfColumnByHeader("issueKey");
            int rowIndex;

            // start from 5th row, first four rows contain worksheet messages
            // we do not skip last row, to account for situation when change impacted only last row.

            int lastRowNumber = getFirstEmptyRow(4);

            // The scan stops at the first marked row, since one hit is enough to prompt; with
            // lastRowNumber 9, rows 5 to 8 are checked.
            for (rowIndex = 5; rowIndex < lastRowNumber; rowIndex++)
            {
                if (Sheet.Cells[rowIndex, issueKeyColumnIndex].Interior.ColorIndex == 36 || Sheet.Cells[rowIndex, issueKeyColumnIndex].Interior.ColorIndex == 35)
                {
                    unsavedChangesFlag = true;
                    break;
                }
            }

            if (unsavedChangesFlag)
            {
                // Button2 makes No the default, so pressing Enter keeps the changes and the method
                // returns true.
                dialogResult = MessageBox.Show("Are you sure you want to discard your changes made to every issue in the sheet?", "Refresh Issue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.Yes)
                {
                    unsavedChangesFlag = false;
                }
                else if (dialogResult == DialogResult.No)
                {
                    unsavedChangesFlag = true;
                }
            }

            return unsavedChangesFlag;
        }

        public bool detectChangesOnSelectedIssueConfirmChoice(string issueKey)
        {
            bool unsavedChangesFlag = false;

            DialogResult dialogResult;
            int issueKeyColumnIndex = GetIndexOfColumnByHeader("issueKey");
            int issueKeyRowIndex = getRowNumberByIssueKey(issueKey);

            // The same colour test as the sheet-wide scan, applied to this one row only.
            if (Sheet.Cells[issueKeyRowIndex, issueKeyColumnIndex].Interior.ColorIndex == 36 || Sheet.Cells[issueKeyRowIndex, issueKeyColumnIndex].Interior.ColorIndex == 35)
            {
                unsavedChangesFlag = true;
            }

            if (unsavedChangesFlag)
            {
                dialogResult = MessageBox.Show("Are you sure you want to discard your changes made to issue " + issueKey + "?", "Refresh Issue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.Yes)
                {
                    unsavedChangesFlag = false;
                }
                else if (dialogResult == DialogResult.No)
                {
                    unsavedChangesFlag = true;
                }
            }

            return unsavedChangesFlag;
        }
    }
}
