/*
 * Posts a worklog to Jira for one sheet row, using that row's Key and Time Spent cells, but only
 * when the Time Spent cell carries a particular fill color.
 */
using Excel2JIRA.Constants;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Excel;
using System;
using System.Windows.Forms;

namespace Excel2JIRA
{
    internal partial class ExcelPopulator : ExcelWorker
    {
        #region Worklog

        /// <summary>
        /// row is an Excel sheet row index, and Excel's Cells indexing starts at 1.
        /// </summary>
        public void AddWorklog(int row)
        {
            int timeSpentCol;
            if (Excel2JIRA.Constants.ExcelConstants.IsHeaderAvailable("Time Spent"))
            {
                // The header text is translated through LocaleUserFieldsInv to the key that
                // columnNames uses.
                timeSpentCol = columnNames[Excel2JIRA.Constants.ExcelConstants.LocaleUserFieldsInv["Time Spent"]];
            }
            else
            {
                return;
            }

            // Only cells with fill ColorIndex 45 are sent, and the worklog is stamped with the
            // current local time.
            if (timeSpentCol > 0 && sheet.Cells[row, timeSpentCol].Interior.ColorIndex == 45)
            {
                //Update Jira with the logged time
                InstanceManager.Instance.JiraConnector.AddWorklogAndAutoAdjustRemainingEstimate(sheet.Cells[row, columnNames[Excel2JIRA.Constants.ExcelConstants.LocaleUserFieldsInv["Key"]]].Value, sheet.Cells[row, timeSpentCol].Value, DateTime.Now);
            }
        }
        #endregion
    }
}
