/*
 * Refreshes issue rows on the worksheet with current data from the web service reached through
 * JiraConnector, and opens a bulk status change dialog for selected issues. The selection-driven
 * methods turn the selected areas into a list of distinct data rows. The list-driven methods map
 * each key from GetIssueKeysFromSheet at index i to sheet row i + HEADER_ROW + 1. Each refreshed
 * row has its bold font cleared and its fill reset to ColorIndex 2, then its cells are overwritten
 * with the fields that GetActualDataForSelectedIssues returns. Writes are wrapped in
 * UnProtectSheet and ProtectSheet, and a reply that starts with "#Exception#" is printed to the
 * summary form and raised as an exception.
 */
using Excel2JIRA;
using Excel2JIRA.Constants;
using System.Collections.Generic;
using System;
using Excel2JIRA.JiraSoapService;
using System.Linq;
using Office = Microsoft.Office.Core;
namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {
        /// <summary>
        /// Opens a modal BulkStatusChangeForm for the issues in the selected data rows, fetching
        /// each issue with its own GetIssue call keyed by the cell in the Key column.
        /// </summary>
        public void BulkStatusChange(Microsoft.Office.Interop.Excel.Range selectedRange)
        {
            // Rows are gathered across every area of a multi-part selection, and the Contains
            // check keeps each row once, so overlapping areas such as A5:B7 and B6:C9 give rows 5
            // to 9 once each.
            List<int> selectedRows = new List<int>();
            List<RemoteIssue> issuesList = new List<RemoteIssue>();
            int workRow = FindLastRow();
            foreach (Microsoft.Office.Interop.Excel.Range area in selectedRange.Areas)
            {
                foreach (Microsoft.Office.Interop.Excel.Range row in area.Rows)
                {
                    // Only rows below HEADER_ROW and above the row number FindLastRow returns are
                    // taken, so header rows and anything from workRow down are ignored.
                    if (row.Row > ExcelConstants.HEADER_ROW
                        && row.Row < workRow && !selectedRows.Contains(row.Row))
                    {
                        selectedRows.Add(row.Row);
                    }

                }
            }
            // Issues are fetched in the order their rows were first met in the selection, with one
            // service call per row.
            foreach (int i in selectedRows)
            {
                issuesList.Add(InstanceManager.Instance.JiraConnector.GetIssue(sheet.Cells[i, columnNames[ExcelConstants.LocaleUserFieldsInv["Key"]]].Value));
            }
            BulkStatusChangeForm bulkStatusForm = new BulkStatusChangeForm(issuesList);
            // ShowDialog blocks until the form is closed, so this method returns only after the
            // user is done with the dialog.
            bulkStatusForm.ShowDialog();
        }

        /// <summary>
        /// Refreshes each distinct selected data row that has a key, with one service call per row.
        /// </summary>
        public void RefreshSelectedIssuesNew(Microsoft.Office.Interop.Excel.Range selectedRange)
        {
            List<int> selectedRows = new List<int>();
            int workRow = FindLastRow();
            foreach (Microsoft.Office.Interop.Excel.Range area in selectedRange.Areas)
            {
                foreach (Microsoft.Office.Interop.Excel.Range row in area.Rows)
                {
                    if (row.Row > ExcelConstants.HEADER_ROW
                        && row.Row < workRow && !selectedRows.Contains(row.Row))
                    {
                        selectedRows.Add(row.Row);
                    }

                }
            }

            // Indexed by sheet row minus header rows minus one, so with a HEADER_ROW of 4, sheet row
            // 5 lands in slot 0.
            string[] issueKeys = new string[FindLastRow() - ExcelConstants.HEADER_ROW - 1];

            // The Key column is found by its localized header text, looked up through
            // LocaleUserFieldsInv.
            int issueKeyIndex = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);

            int lastColumn = FindLastColumn();

            foreach (int i in selectedRows)
            {
                // A row with no key holds no issue, as for the whole sheet's refresh, and is left as
                // it is.
                if (sheet.Cells[i, issueKeyIndex].Value == null)
                {
                    continue;
                }
                // Clearing bold and setting ColorIndex 2 across columns 1 to lastColumn reset the
                // row's look before its values are replaced.
                sheet.Rows[i].Font.Bold = false;
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Range[sheet.Cells[i, 1], sheet.Cells[i, lastColumn]].Interior.ColorIndex = 2;
                issueKeys[i - ExcelConstants.HEADER_ROW - 1] = sheet.Cells[i, issueKeyIndex].Value.ToString();
                string issueKey = sheet.Cells[i, issueKeyIndex].Value.ToString();

                // Each row is fetched and written on its own, so an exception from the service
                // stops the loop and leaves the later selected rows unrefreshed.
                RefreshOneIssueNew(i, issueKey);
            }
        }

        /// <summary>
        /// Refreshes, one call at a time, each sheet row whose key is in issueKeysToRefresh; a
        /// listed key absent from the sheet is ignored, and a key found on several rows refreshes
        /// each of them.
        /// </summary>
        public void RefreshUpdatedIssues(List<string> issueKeysToRefresh)
        {
            GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            string[] issueKeys = GetIssueKeysFromSheet();
            int lastColumn = FindLastColumn();
            for (int i = 0; i < issueKeys.Length; i++)
            {
                if (issueKeysToRefresh.Contains(issueKeys[i]))
                {
                    // Index i of the sheet keys maps to sheet row i + HEADER_ROW + 1, so index 2
                    // is row 7 when HEADER_ROW is 4.
                    sheet.Rows[i + ExcelConstants.HEADER_ROW + 1].Font.Bold = false;
                    ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Range[sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, 1], sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, lastColumn]].Interior.ColorIndex = 2;
                    RefreshOneIssueNew(i+ExcelConstants.HEADER_ROW+1, issueKeys[i]);
                }
            }
        }

        /// <summary>
        /// Fetches current data for one key and writes it into the given row from column 1 onward,
        /// sending the key as a one-element array together with the full header list.
        /// </summary>
        public void RefreshOneIssueNew(int row, string issueKey)
        {
            string[] issueArr = new string[1];
            issueArr[0] = issueKey;

            int lastColumn = FindLastColumn();

            string[] issueData = InstanceManager.Instance.JiraConnector.GetActualDataForSelectedIssues(issueArr, GetAllHeaders().ToArray());

            // A null reply leaves the row as it is, while a reply whose first entry is
            // "#Exception#" is an error report whose entries, the marker included, are all printed
            // before the throw.
            if (issueData != null)
            {
                if (issueData.Length > 0 && String.Equals(issueData[0], "#Exception#"))
                {
                    // ProtectSheet runs before the throw, so the sheet ends up protected on this
                    // error path.
                    ProtectSheet();
                    foreach (string message in issueData)
                        Mainframe.summaryForm.printMessage(message);
                    throw new Exception("WebService Exception");
                }
            }
            else
                return;

            // Every non-null entry is written to the same row, so if the reply held several
            // entries only the last would remain visible.
            for (int i = 0; i < issueData.Length; i++)
            {
                if (issueData[i] != null)
                {
                    // Fields are split on the literal "$&col_sep&$" with empty fields kept, so
                    // "ABC-1$&col_sep&$$&col_sep&$2" gives "ABC-1", "" and "2", and the empty
                    // field keeps later values in their columns.
                    string[] issueDataSplitted = issueData[i].Split(new string[] { "$&col_sep&$" }, StringSplitOptions.None);

                    // A single-row 2-D array lets the whole row be set in one Range.Value
                    // assignment, filled from column 1 to the right.
                    object[,] issueDataToInsert = new object[1, issueDataSplitted.Length];

                    double convertToDoubleHelperVar;
                    for (int j = 0; j < issueDataSplitted.Length; j++)
                    {
                        // Text that parses as a number in the regional format is stored as a double
                        // so Excel treats it as a number. Under a comma-decimal culture, "1,5"
                        // becomes 1.5; no group separator is taken, so a list such as "1,2" stays text.
                        if (Double.TryParse(issueDataSplitted[j], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out convertToDoubleHelperVar))
                        {
                            // NumberStyles.Float also accepts an exponent and a leading sign, so
                            // "1e3" is stored as 1000 and "-2" as -2.
                            issueDataToInsert[0, j] = convertToDoubleHelperVar;
                        }
                        else
                        {
                            issueDataToInsert[0, j] = issueDataSplitted[j];
                        }
                    }

                    // Unprotect and protect bracket only the value write, and the callers'
                    // formatting changes happen outside this pair.
                    UnProtectSheet();
                    ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Range[sheet.Cells[row, 1], sheet.Cells[row, lastColumn]].Value = issueDataToInsert;
                    ProtectSheet();
                }
            }
        }

        /// <summary>
        /// Refreshes every sheet row whose key is in issueKeysToRefresh through one batched service
        /// call. The array passed on has the same length as the sheet's key list, with the key at
        /// each matching index and null elsewhere, so reply positions line up with sheet rows.
        /// </summary>
        public void RefreshIssuesNew(List<string> issueKeysToRefresh)
        {
            int issueKeyIndex = GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            string[] issueKeys = GetIssueKeysFromSheet();
            string[] issueKeysToRefreshArr = new string[issueKeys.Length];
            int lastColumn = FindLastColumn();
            for (int i = 0; i < issueKeys.Length; i++)
            {
                if (issueKeysToRefresh.Contains(issueKeys[i]))
                {
                    issueKeysToRefreshArr[i] = issueKeys[i];
                    sheet.Rows[i + ExcelConstants.HEADER_ROW + 1].Font.Bold = false;
                    ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Range[sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, 1], sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, lastColumn]].Interior.ColorIndex = 2;
                }
            }
            // Unlike RefreshUpdatedIssues, no values are written until the single call in the
            // private overload returns.
            RefreshIssuesNew(issueKeysToRefreshArr);
        }

        /// <summary>
        /// Entry i of the service result is written to sheet row i + HEADER_ROW + 1, so this relies on
        /// the results coming back in the same order and count as issueKeys; null entries leave
        /// their rows untouched.
        /// </summary>
        private void RefreshIssuesNew(string[] issueKeys)
        {
           
            int lastColumn = FindLastColumn();
            // Every key slot, null ones included, is sent in this one call along with all headers.
            string[] issueData = InstanceManager.Instance.JiraConnector.GetActualDataForSelectedIssues(issueKeys, GetAllHeaders().ToArray());

            if (issueData != null)
            {
                // The error check comes before the write loop, so on an error reply no row is
                // written, the entries are printed and the sheet is protected before the throw.
                if (issueData.Length > 0 && String.Equals(issueData[0], "#Exception#"))
                {
                    ProtectSheet();
                    foreach (string message in issueData)
                        Mainframe.summaryForm.printMessage(message);
                    throw new Exception("WebService Exception");
                }
            }
            else
                return;

            for (int i = 0; i < issueData.Length; i++)
            {
                if (issueData[i] != null)
                {
                    string[] issueDataSplitted = issueData[i].Split(new string[] { "$&col_sep&$" }, StringSplitOptions.None);

                    object[,] issueDataToInsert = new object[1, issueDataSplitted.Length];

                    double convertToDoubleHelperVar;
                    for (int j = 0; j < issueDataSplitted.Length; j++)
                    {
                        // The numeric conversion here matches the one in RefreshOneIssueNew.
                        if (Double.TryParse(issueDataSplitted[j], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out convertToDoubleHelperVar))
                        {
                            issueDataToInsert[0, j] = convertToDoubleHelperVar;
                        }
                        else
                        {
                            issueDataToInsert[0, j] = issueDataSplitted[j];
                        }
                    }

                    UnProtectSheet();
                    ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Range[sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, 1], sheet.Cells[i + ExcelConstants.HEADER_ROW + 1, lastColumn]].Value = issueDataToInsert;
                    ProtectSheet();
                }
            }
        }
    }
}
