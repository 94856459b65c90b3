/*
 * Keeps a worksheet of issue rows in step with JIRA and with itself. CreateNewIssue reads the
 * estimate cells of a newly entered row and sends them to JIRA. AddFilterResults writes or merges
 * issue keys into the key column from row 5 down, then rewrites the issue count in cell A3 and
 * rebuilds the key hyperlinks. ReplaceFilterResults resizes the data block before writing,
 * unprotects the sheet and sets EventFlag.SkipEditEvent around its edits, and protects the sheet
 * again after a modal RefreshWindow closes. Other members handle column wrapping and autofit,
 * clearing a trailing row and deleting shapes.
 */
using System;
using System.Collections.Generic;
using Excel2JIRA.Constants;
using Excel2JIRA.JiraSoapService;
using Excel = Microsoft.Office.Interop.Excel;
using Excel2JIRA.Properties;
using System.Reflection;

namespace Excel2JIRA
{
    /*
     * Class for populating issue data into excel sheet
     */
    internal partial class ExcelPopulator : ExcelWorker
    {
        // Create a new issue in the sheet
        public void CreateNewIssue(RemoteIssue issue)
        {
            // Each estimate is handled only when its header exists. The cell is read from the row
            // two above FindLastRow's result, which is taken as the new issue's row.
            if (ExcelConstants.IsHeaderAvailable(ExcelConstants.LocaleJIRAFieldsInv["Original Estimate"]))
            {
                int rowIndex = this.FindLastRow() - 2;
                int columnIndex = InstanceManager.Instance.ExcelPopulator.ColumnNames[ExcelConstants.LocaleUserFieldsInv["Original Estimate"]];
                string estimate = sheet.Cells[rowIndex ,columnIndex].Value;

                // A result of -1 means no usable estimate, and then nothing is sent to JIRA.
                long totalTime = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(estimate);

                if (totalTime != -1)
                {
                    InstanceManager.Instance.JiraConnector.SetOriginalEstimate(issue.key, totalTime);
                }                
            }

            if (ExcelConstants.IsHeaderAvailable(ExcelConstants.LocaleJIRAFieldsInv["Remaining Estimate"]))
            {
                int rowIndex = this.FindLastRow() - 2;
                int columnIndex = InstanceManager.Instance.ExcelPopulator.ColumnNames[ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]];
                string estimate = sheet.Cells[rowIndex, columnIndex].Value;

                long remainTime = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(estimate);

                if (remainTime != -1)
                {
                    InstanceManager.Instance.JiraConnector.SetRemainingEstimate(issue.key, remainTime);
                }
            }
        }

        // Add filter results to sheet
        public void AddFilterResults(string[] issueKeys, bool appendToExisting)
        {
            // Appending merges with the keys already in the sheet and then runs the same full
            // rewrite as replacing.
            if (appendToExisting)
            {
                this.AppendFilterResults(issueKeys);
            }
            else
            {
                this.ReplaceFilterResults(issueKeys);
            }

            // Count and links are rebuilt after every write because the number of rows and their
            // order may have changed.
            this.UpdateIssueCount();
            this.UpdateIssueURLs();
        }

        // Delete the row in excel with invalid row(userfield) value (i.e ="#N/A")
        public void deleteRowWithNotAvailableValue()
        {
            // Searching for "*" backwards by rows with xlPrevious returns the last non-empty cell
            // of the used area.
            Excel::Range lastRow = sheet.Cells.Find("*", System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel::XlSearchOrder.xlByRows, Excel::XlSearchDirection.xlPrevious, false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            string indexValueString = Convert.ToString(lastRow.Value);
           
            int indexValueInt;
            // The whole row is cleared only when that cell's value parses as a 32-bit integer; any
            // other value leaves the sheet untouched.
            if (Int32.TryParse( indexValueString, out indexValueInt))
            {
                lastRow.EntireRow.Clear();
            }   
        }

        // Update issue count in sheet header
        private void UpdateIssueCount()
        {
            // A3 is split on spaces and its second word is replaced by the count, so the text must
            // have at least two words or indexing fails.
            string cell1 = sheet.Cells[3, 1].Value.ToString();
            string[] words = cell1.Split(' ');
            // For example, if FindLastRow returns 12, the count is 7.
            int issueCount = this.FindLastRow() - 4 - 1;
            words[1] = issueCount.ToString();
            cell1 = "";
            // The splitted strings are reassembled together for the cell
            foreach (string s in words)
            {
                // Each word is followed by a space, so the rebuilt text ends with a trailing
                // space.
                cell1 = cell1 + s + " ";
            }
            sheet.Cells[3, 1].Value = cell1;
        }

        // Update the link anchor for the issue key
        public void UpdateIssueURLs()
        {
            int keyColumnIndex = this.GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);
            // Keys are linked from row 5 downward in the order GetIssueKeysFromSheet returns them.
            int row = 5;
            string jiraURL = this.GetJiraURLfromSheet() + "/browse/";

            // Updating the issue URLs with the new jira IP
            string[] issueKeys = this.GetIssueKeysFromSheet();
            foreach (string issueKey in issueKeys)
            {
                string anchorReference = jiraURL + issueKey;

                // The link target and the screen tip are both the base URL plus "/browse/" plus
                // the key, and the visible text is the key itself.
                sheet.Hyperlinks.Add(sheet.Cells[row++, keyColumnIndex], anchorReference, Type.Missing, anchorReference, issueKey);
            }
        }

        // Append filter results to sheet
        private void AppendFilterResults(string[] issueKeys)
        {
            List<string> currentIssues = new List<string>(this.GetIssueKeysFromSheet());

            foreach (string issueKey in issueKeys)
            {
                // Keys already in the sheet keep their order and new keys go after them. The check
                // also covers keys added earlier in this loop, so repeated incoming keys are added
                // once.
                if (!currentIssues.Contains(issueKey))
                {
                    currentIssues.Add(issueKey);
                }
            }

            ReplaceFilterResults(currentIssues.ToArray());
        }

        // Replace existing filter results with new issues
        private void ReplaceFilterResults(string[] issueKeys)
        {
            this.UnProtectSheet();         

            // Set for the span of the programmatic edits so that edit handling which reads this
            // flag can skip them.
            EventFlag.Instance.SkipEditEvent = true;

            int numOldIssueKeys = this.GetIssueKeysFromSheet().Length;
            // Example: 3 old keys and 5 new ones call InsertRows(3); 7 old keys and 4 new ones
            // delete rows 5 to 7.
            if (numOldIssueKeys < issueKeys.Length)
            {
                // Insert new rows to enter issues
                this.InsertRows(issueKeys.Length - numOldIssueKeys + 1);
            }
            else if (numOldIssueKeys > issueKeys.Length)
            {
                // Delete extra rows
                int extraRows = numOldIssueKeys - issueKeys.Length;
                Microsoft.Office.Interop.Excel.Range range;
                range = sheet.Range[sheet.Rows[5, Missing.Value], sheet.Rows[4 + extraRows, Missing.Value]];
                range.Delete();
            }

            int keyColumnIndex = this.GetIndexOfColumnByHeader(ExcelConstants.LocaleUserFieldsInv["Key"]);

            // A two-dimensional n×1 array lets all keys be assigned to the column range in a
            // single Excel call.
            string[,] keys = new string[issueKeys.Length, 1];
            for (int i = 0; i < issueKeys.Length; i++)
            {
                keys[i, 0] = issueKeys[i];
            }

            int startRow = 5;
            int endRow = startRow + issueKeys.Length;
            // The range runs from row 5 to row 5 + n inclusive, one row more than the array holds.
            sheet.Range[sheet.Cells[startRow, keyColumnIndex], sheet.Cells[endRow, keyColumnIndex]].Value = keys;

            EventFlag.Instance.SkipEditEvent = false;

            RefreshWindow frmRefreshWindow = new RefreshWindow();
            // ShowDialog blocks, so the sheet is protected again only after the refresh window
            // closes.
            frmRefreshWindow.ShowDialog();

            this.ProtectSheet();
        }

        /// <summary>
        /// Rows 5 onward are copied and inserted above the row just before FindLastRow's result, so
        /// the inserted rows carry the first data rows' contents and formatting.
        /// </summary>
        private void InsertRows(int rowCount)
        {
            int lastRow = this.FindLastRow() - 1;
            Excel.Range rowRange = sheet.Rows[lastRow, Missing.Value];

            int rowsAdded = 1;
            int currentOperationRows = 1;

            // When the insert point is row 5 itself, one row is inserted first and the remaining
            // count is decremented.
            if (lastRow == 5)
            {
                -- rowCount;

                sheet.Range["$" + 5 +  ":$" + (4 + currentOperationRows)].Copy();
                rowRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
            }

            // rowsAdded starts at 1, so the loop inserts rowCount - 1 rows. Example with rowCount
            // 5: chunks of 1, 2 and 1 are inserted, giving 4 rows in three calls.
            while (rowsAdded < rowCount)
            {
                sheet.Range["$" + 5 + ":$" + (4 + currentOperationRows)].Copy();
                rowRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);

                rowsAdded += currentOperationRows;
                int rowsLeft = rowCount - rowsAdded;

                // Double the rows added for each iteration to reduce the amount of calls to the excel API
                if (rowsLeft > currentOperationRows * 2)
                {
                    currentOperationRows *= 2;
                }
                else
                {
                    currentOperationRows = rowsLeft;
                }
            }
        }

        /// <summary>
        /// One flag per column: index 0 maps to column 1. Null makes WrapTextAndAutoFit work the
        /// flags out again from the headers.
        /// </summary>
        public bool[] CanWrapText
        {
            get
            {
                return this.canWrapText;
            }
            set
            {
                this.canWrapText = value;
            }
        }

        // Wrap Text and AutoFit all columns
        public void WrapTextAndAutoFit()
        {
            this.UnProtectSheet();

            // Wrapping is switched off and columns are autofitted first, so widths come from the
            // unwrapped content before the per-column flags are applied.
            sheet.Columns.WrapText = false;
            sheet.Columns.AutoFit();

            if (this.canWrapText == null)
            {
                // Set can wrap text based on column headers
                string[] headers = this.GetAllHeadersEnglish().ToArray();
                this.canWrapText = InstanceManager.Instance.JiraConnector.CanWrapText(headers);
            }

            int column = 1;
            foreach (bool wrapText in this.canWrapText)
            {
                // Wrapping Text
                sheet.Columns[column++].WrapText = wrapText;
            }
            // AutoFit
            sheet.Columns.AutoFit();

            this.ProtectSheet();
        }

        // Remove shapes from sheet if any
        public void RemoveShapes()
        {
            // Shapes are deleted from the highest index down so that each deletion leaves the
            // indexes still to be visited unchanged. The loop stops at index 2, so the first shape
            // stays.
            for (int i = sheet.Shapes.Count; i > 1; i--)
            {
                sheet.Shapes.Item(i).Delete();
            }
        }
    }
}
