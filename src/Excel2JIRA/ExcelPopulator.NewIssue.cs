/*
 * Builds a JIRA issue from a worksheet row and writes the result back to that row. Both methods
 * target the row two above FindLastRow(). CreateNewIssue fills a RemoteIssue for the project by
 * passing each header's cell in that row to SetColumnValue. After the issue exists,
 * SetKeyForNewIssue applies its security level, writes the key, restores cell locks, repopulates
 * the sheet and links the key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel2JIRA.Constants;
using Excel2JIRA.JiraSoapService;
using Excel = Microsoft.Office.Interop.Excel;
using System.Web;
using log4net;



namespace Excel2JIRA
{
    internal partial class ExcelPopulator : ExcelWorker
    {
        public void SetKeyForNewIssue(string issueKey)
        {
            // CreateNewIssue uses the same FindLastRow() - 2 offset, so both methods address one
            // row only while the sheet's row count is unchanged between them.
            var lastRow = FindLastRow() - 2;


            //Issue creation with a Security level different than default did not worked, the issue was always created with default. Now the SecurityLevel of issue will be set with a aditional step
            if (ExcelConstants.IsHeaderAvailable("Security Level"))
            {
                string workingSecurityLevel = sheet.Cells[lastRow, GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Security Level"])].Value;
                if (!string.IsNullOrEmpty(workingSecurityLevel))
                {
                    InstanceManager.Instance.JiraConnector.SetSecurityLevelForIssue(issueKey, workingSecurityLevel);
                }
            }

            // Writes and Locked changes below need an unprotected sheet; ProtectSheet further down
            // restores protection.
            UnProtectSheet();

            sheet.Cells[lastRow, GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"])].Value = issueKey;
            DeleteFilter();

            if (blockedFields != null)
            {
                // blockedFields is 0-based and Excel columns are 1-based, so blockedFields[0] sets
                // the lock of column 1.
                for (int i = 0; i < blockedFields.Length; i++)
                {
                    sheet.Cells[lastRow, i + 1].Locked = blockedFields[i];
                }
            }

            PopulateSheet();

            sheet.Rows[lastRow, Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            RefreshIssueAfterCreateNew(sheet.Cells[lastRow, 1]);
            ProtectSheet();

            // The link target is the sheet's JIRA URL plus "/browse/" plus the key, and the cell
            // shows the key text.
            string url = GetJiraURLfromSheet() + "/browse/";
            
            string urlCell = url+issueKey;
            sheet.Hyperlinks.Add(sheet.Cells[lastRow, GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"])]
                , urlCell, Type.Missing, urlCell, issueKey);

        }
        public RemoteIssue CreateNewIssue(string projectKey,List<string> requiredFields)
        {
            var newIssue = new RemoteIssue();
            newIssue.project = projectKey;

            FindLastColumn();
            int currentRow = FindLastRow() - 2;

            var allSheetHeaders = GetAllHeaders();
            try
            {
                for (var i = 0; i < allSheetHeaders.Count; i++)
                {
                    // Header index i maps to column i + 1; newIssue is passed by ref so
                    // SetColumnValue can fill its fields.
                    SetColumnValue(currentRow, i + 1, allSheetHeaders[i], projectKey, ref newIssue,requiredFields);
                }
            }
            catch (Exception e)
            {
                // One failing column aborts the whole issue, and callers get null instead of a
                // partial issue.
                MessageBox.Show(e.Message);
                return null;
            }

            return newIssue;
        }
    }
}
