/*
 * Reads and marks up an Excel sheet of JIRA issues. It collects issue keys from the key column
 * below the header rows, takes the JIRA base address from the hyperlink in row 2, column 1,
 * cancels Excel cell edit mode, and recolors a row. Key collection and recoloring run between
 * UnProtectSheet and ProtectSheet calls on the shared sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel2JIRA.Log;
using Excel2JIRA.Constants;
using Excel = Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    partial class ExcelWorker
    {
        /// <summary>
        /// Collects the issue keys from the key column of the sheet
        /// (numeric and empty cells are skipped)
        /// </summary>
        /// <returns></returns>
        public string[] GetIssueKeysFromSheet()
        {
            // unprotect the sheet before reading
            UnProtectSheet();
            // Data starts at row 5 (rowCount + 4 + 1). If FindLastRow returns 10, lastrow is 5,
            // and rows 5 to 9 are read.
            int lastrow=FindLastRow() - 4 - 1;
            List<string> issues = new List<string>();
            int issueKeyColumnIndex = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            for (int rowCount = 0; rowCount < lastrow; rowCount++)
            {
                //Check 1: if a number is present, then skip it (only consider jira keys)
                string temp_str = Convert.ToString(sheet.Cells[rowCount + 4 + 1, issueKeyColumnIndex].Value);
                int temp_result;                
                // Null, empty and integer-only values are skipped. For example, "123" is dropped
                // and "ABC-12" is kept.
                if ((temp_str != "" && temp_str!=null) && (!Int32.TryParse(temp_str, out temp_result)))
                {
                    issues.Add(Convert.ToString(sheet.Cells[rowCount + 4 + 1, issueKeyColumnIndex].Value));
                }
            }
            ProtectSheet();
            return issues.ToArray();
        }

        public string GetJiraURLfromSheet()
        {
            string jira_main_url = "";
            Range firstRow = null;
            try
            {
                firstRow = sheet.Cells[2, 1];

                // Hyperlinks is a 1-based COM collection. A cell without a link throws here, which
                // leads to the catch block.
                jira_main_url = firstRow.Hyperlinks[1].Address;
                // the link points either to /secure/... or to /issues/...
                int urlindex = jira_main_url.IndexOf("/secure");
                // If the address has neither "/secure" nor "/issues", urlindex stays -1, Substring
                // throws, and the catch block returns "".
                if(urlindex < 0)
                {
                    urlindex = jira_main_url.IndexOf("/issues");
                }
                // Keeps only the part before the first "/secure" (or "/issues"), which is the base
                // address.
                jira_main_url = jira_main_url.Substring(0, urlindex);

                Logger.WriteLog(LogLevel.INFO, "Got JIRA url: " + jira_main_url);
            }
            catch (Exception e)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR26: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR26ST: " + e.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR26: " + e.Message
                + "; \nStackTrace: " + e.StackTrace + "\nurl: "+ jira_main_url
                + ", linkCell: " + firstRow
                );

                // The summary form is shown modally, so the caller continues only after the user
                // closes it.
                Mainframe.summaryForm.ShowDialog();
                return "";
            }

            return jira_main_url;
        }

        public void TurnOffCellEditMode()
        {
            // Turn off cell edit mode
            Globals.Mainframe.Application.SendKeys("{ESC}", true);
            // Lets pending window messages run so the Escape keystroke is handled before the
            // caller goes on.
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Change the color of the rows to show that its not uptodate
        /// </summary>
        /// <param name="target"></param>
        public void ChangeRowColor(Range target)
        {
            // unlock sheet
            this.UnProtectSheet();

            target.Font.Bold = true;

            // A target with index 2 has its whole row, up to the last column, set to 44. It then
            // falls into the 44 branch below.
            if (target.Interior.ColorIndex == 2)
            {
                for (int colCount = 1; colCount <= FindLastColumn(); colCount++)
                {
                    sheet.Cells[target.Row, colCount].Interior.ColorIndex = 44;
                }
            }
            if (target.Interior.ColorIndex == 46)
            {
                target.Interior.ColorIndex = 46;
            }
            else
            {
                if (target.Interior.ColorIndex == 44)
                {
                    // If any cell in the row has index 46, the target ends at 44. Otherwise each
                    // pass sets it to 45. For example, a row with index 2 and no 46 cells ends
                    // with the target at 45.
                    for (int colCount = 1; colCount <= FindLastColumn(); colCount++)
                    {
                        if (sheet.Cells[target.Row, colCount].Interior.ColorIndex == 46)
                        {
                            target.Interior.ColorIndex = 44;
                            break;
                        }
                        target.Interior.ColorIndex = 45;
                    }
                }
                else
                {
                    // Any index other than 2, 44 or 46 becomes 45.
                    target.Interior.ColorIndex = 45;
                }
            }

            // protect sheet again

            this.ProtectSheet();
        }

    }
}
