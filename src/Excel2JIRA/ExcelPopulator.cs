/*
 * Fills an Excel worksheet with JIRA issue data and gives each issue row in-cell dropdown lists.
 * RefreshSheet rebuilds the header-to-column map from the sheet's headers and reads issue keys
 * from row 5 down. It fetches each issue through the shared JiraConnector and resets row
 * formatting. Then, for each fetched issue, it builds dropdowns with PopulateRowDropdowns and
 * writes each cell with FillCellWithIssueData. Dropdown options come partly from the per-project
 * cache in CachedDataProcessor and partly from live connector calls. The dropdown methods look up
 * columns in columnNames, so RefreshSheet must have filled it before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Constants;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using VSTO = Microsoft.Office.Tools.Excel;
using System.Globalization;

namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {
        #region Fields

        /// <summary>
        /// Taken from the InstanceManager singleton in the constructor; its cachedProjects
        /// dictionary, keyed by project key, supplies priorities, components, versions and full
        /// names.
        /// </summary>
        private CachedDataProcessor cachedDataProcessor;
        /// <summary>
        /// Uses MMM, so the month is written as a culture-dependent abbreviated name rather than a
        /// number.
        /// </summary>
        private static string dateFormater = "yyyy-MMM-dd";
        private static string dateTimeFormater = "yyyy-MMM-dd HH:mm";
        private static string dateFormater2 = "yyyyMMMdd";
        private static string dateTimeFormater2 = "yyyyMMMddHHmm";
        /// <summary>
        /// Prints a number with up to eight decimals and no trailing zeros: 1.50 becomes "1.5" and
        /// 3 becomes "3".
        /// </summary>
        private static string numberFormat = "{0:0.########}";

        /// <summary>
        /// Maps header text to its 1-based column index; RefreshSheet replaces it with a new
        /// dictionary on every refresh.
        /// </summary>
        private Dictionary<string, int> columnNames = new Dictionary<string, int>();
        /// <summary>
        /// When this is non-null and the ShowSubtasks setting is off, RefreshSheet ungroups these
        /// rows.
        /// </summary>
        private List<Microsoft.Office.Interop.Excel.Range> groupedRanges;
        private bool[] blockedFields;
        private bool[] canWrapText;
        #endregion

        #region Properties

        public static string DateFormater
        {
            get { return ExcelPopulator.dateFormater; }
        }

        public static string DateTimeFormater
        {
            get { return ExcelPopulator.dateTimeFormater; }
        }

        public static string DateFormater2
        {
            get { return ExcelPopulator.dateFormater2; }
        }

        public static string DateTimeFormater2
        {
            get { return ExcelPopulator.dateTimeFormater2; }
        }

        public static string NumberFormat
        {
            get { return ExcelPopulator.numberFormat; }
        }

        /// <summary>
        /// Returns the live dictionary, so a caller that keeps a reference across a refresh holds
        /// the replaced map.
        /// </summary>
        public Dictionary<string, int> ColumnNames
        {
            get { return this.columnNames; }
        }
        #endregion

        #region Constructor

        public ExcelPopulator()
        {
            this.columnNames = new Dictionary<string, int>();
            this.cachedDataProcessor = InstanceManager.Instance.CachedDataProcessor;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Derives the project key from the text before the first dash ("ABC-123" gives "ABC"; a
        /// key with no dash is used whole). For each standard field whose header is present, it
        /// builds an option list and attaches it to the cell at rowIndex. Custom fields are handled
        /// last.
        /// </summary>
        private void PopulateRowDropdowns(int rowIndex, string issueKey)
        {
            List<string> versions = null;
            string projectKey = null;
            if (issueKey.Contains('-'))
            {
                projectKey = issueKey.Substring(0, issueKey.IndexOf('-'));
            }
            else
            {
                projectKey = issueKey;
            }
            // Reassigned for each field; the field name is mapped through LocaleUserFieldsInv to
            // the key used in columnNames.
            int sheetColumn = -1;
            if (ExcelConstants.IsHeaderAvailable("Issue Type"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Issue Type"]];
                var issueTypeNames = new List<string>();
                var issueTypes = cachedDataProcessor.cachedProjects[projectKey].issueTypes.Values;
                // Issue type options come from the connector for this issue, not from the cached
                // issueTypes; a null answer leaves the cell without a dropdown.
                string[] issueTypesInJira = InstanceManager.Instance.JiraConnector.GetValidIssueTypes(issueKey, projectKey);
                if (issueTypesInJira != null)
                {
                    CreateDropDown(rowIndex, sheetColumn, new List<string>(issueTypesInJira));
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Priority"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Priority"]];
                var issuePriorities = new List<string>();
                var priorities = cachedDataProcessor.cachedProjects[projectKey].priorities.Values;
                if (priorities != null)
                {
                    foreach (var priority in priorities)
                    {
                        issuePriorities.Add(priority.name);
                    }
                    CreateDropDown(rowIndex, sheetColumn, issuePriorities);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Status"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Status"]];
                var issueStatuses = new List<string>();
                // Status options start with the issue's current status, translated from its ID
                // through the cache, followed by the names of the available actions. A current
                // "Open" plus two actions gives three entries.
                var remoteIssue = InstanceManager.Instance.JiraConnector.GetIssue(issueKey);
                var status = cachedDataProcessor.TranslateStatusID(projectKey, remoteIssue.status);
                issueStatuses.Add(status);
                var actions = InstanceManager.Instance.JiraConnector.GetAvailableActions(issueKey);
                // If the connector returns no actions, no dropdown is made, not even one holding
                // only the current status.
                if (actions != null)
                {
                    foreach (var action in actions)
                    {
                        issueStatuses.Add(action.name);
                    }
                    CreateDropDown(rowIndex, sheetColumn, issueStatuses);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Component/s"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Component/s"]];
                var compNames = new List<string>();
                var components = cachedDataProcessor.cachedProjects[projectKey].components.Values;
                if (components != null)
                {
                    foreach (var comp in components)
                    {
                        compNames.Add(comp.name);
                    }
                    CreateDropDown(rowIndex, sheetColumn, compNames);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Fix Version/s"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Fix Version/s"]];
                // Kept in the outer variable so the Affects Version/s column can reuse the same
                // list instead of rebuilding it.
                versions = new List<string>();
                var fixVersions = cachedDataProcessor.cachedProjects[projectKey].versions.Values;
                if (fixVersions != null)
                {
                    foreach (var fixVersion in fixVersions)
                    {
                        versions.Add(fixVersion.name);
                    }
                    CreateDropDown(rowIndex, sheetColumn, versions);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Affects Version/s"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Affects Version/s"]];
                // Non-null only when the Fix Version/s branch ran, so the version list is built
                // once when both columns exist.
                if (versions != null)
                {
                    CreateDropDown(rowIndex, sheetColumn, versions);
                }
                else
                {
                    versions = new List<string>();
                    var versionList = cachedDataProcessor.cachedProjects[projectKey].versions.Values;
                    if (versionList != null)
                    {
                        foreach (var version in versionList)
                        {
                            versions.Add(version.name);
                        }
                        CreateDropDown(rowIndex, sheetColumn, versions);
                    }
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Security Level"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Security Level"]];
                // Security levels are fetched live per project rather than from the cache.
                var secLevels = InstanceManager.Instance.JiraConnector.GetSecurityLevels(projectKey);
                if (secLevels != null)
                {
                    List<string> allSecLevels = new List<string>();
                    foreach (var secLevel in secLevels)
                    {
                        allSecLevels.Add(secLevel.name);
                    }
                    CreateDropDown(rowIndex, sheetColumn, allSecLevels);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Assignee"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Assignee"]];
                // Assignee options are the users returned for this issue, with one extra connector
                // call per user to get the full name, so the cost grows with the number of users.
                var issueUsers = InstanceManager.Instance.JiraConnector.GetAllIssueUsers(issueKey);
                List<string> fullNames = new List<string>();
                foreach (string issueUser in issueUsers)
                {
                    fullNames.Add(InstanceManager.Instance.JiraConnector.GetFullUsername(issueUser));
                }
                if (fullNames != null)
                {
                    CreateDropDown(rowIndex, sheetColumn, fullNames);
                }
            }
            if (ExcelConstants.IsHeaderAvailable("Reporter"))
            {
                sheetColumn = columnNames[ExcelConstants.LocaleUserFieldsInv["Reporter"]];
                // Reporter options use the project's cached full names, not the issue's users.
                List<string> fullNames = cachedDataProcessor.cachedProjects[projectKey].fullNames;
                if (fullNames != null)
                {
                    CreateDropDown(rowIndex, sheetColumn, fullNames);
                }
            }
            PopulateCustomFieldDropdowns(rowIndex, projectKey);
        }

        /// <summary>
        /// Asks the connector for a custom field type for every header; a non-null type marks the
        /// header as a custom field. The options from PopulateCFDropdown then become the dropdown
        /// for that header's column, and a null option list skips the column.
        /// </summary>
        private void PopulateCustomFieldDropdowns(int rowIndex, string projectKey)
        {
            List<string> headers = GetAllHeaders();
            List<string> options;
            foreach (string header in headers)
            {
                string cfType = InstanceManager.Instance.JiraConnector.GetCustomFieldType(header);
                if (cfType != null)
                {
                    options = PopulateCFDropdown(cfType, rowIndex, projectKey, header);
                    if (options != null)
                    {
                        CreateDropDown(rowIndex, columnNames[header], options);
                    }
                }
            }
        }

        /// <summary>
        /// Select and multi-select fields read the row's Key cell, fetch that issue and request the
        /// field's options for its key. Multi-user fields use the project's cached full names. Any
        /// other type returns null, which means no dropdown.
        /// </summary>
        private List<string> PopulateCFDropdown(string cfType, int rowIndex, string projectKey, string columnName)
        {
            List<string> values = new List<string>();
            RemoteIssue iss;
            RemoteIssue parentIss;
            switch (cfType)
            {
                case "SelectCFType":
                    iss = InstanceManager.Instance.JiraConnector.GetIssue((sheet.Cells[rowIndex, columnNames[ExcelConstants.LocaleUserFieldsInv["Key"]]] as Microsoft.Office.Interop.Excel.Range).Value.ToString());
                    values = InstanceManager.Instance.JiraConnector.GetOptions(projectKey, columnName, iss.key);
                    return values;
                case "MultiUserCFType":
                    values = cachedDataProcessor.cachedProjects[projectKey].fullNames;
                    return values;
                case "MultiSelectCFType":
                    parentIss = InstanceManager.Instance.JiraConnector.GetIssue((sheet.Cells[rowIndex, columnNames[ExcelConstants.LocaleUserFieldsInv["Key"]]] as Microsoft.Office.Interop.Excel.Range).Value.ToString());
                    values = InstanceManager.Instance.JiraConnector.GetOptions(projectKey, columnName, parentIss.key);
                    return values;
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Shows message boxes with the start and end times around the whole refresh, which blocks
        /// until each box is dismissed.
        /// </summary>
        public void RefreshSheet()
        {
            DateTime refreshStarted = DateTime.Now;
            System.Windows.Forms.MessageBox.Show("Refreshing started at: " + refreshStarted);
            // Header order gives the column index: headers "Key", "Summary" map to 1 and 2.
            // Marking each header available makes the IsHeaderAvailable checks pass. A repeated
            // header text makes Dictionary.Add throw.
            columnNames = new Dictionary<string, int>();
            List<string> headers = GetAllHeaders();
            int index = 1;
            foreach (string header in headers)
            {
                columnNames.Add(header, index++);
                ExcelConstants.SetHeaderAvailable(header);
            }
            if ((bool)Properties.Settings.Default["ShowSubtasks"])
            {
                CheckSubtasksForIssues();
            }
            else if (this.groupedRanges != null)
            {
                this.UngroupRows();
            }
            Dictionary<string, int> issuesToBeRefreshed = new Dictionary<string, int>();
            // Data rows start at 5, below the header row 4 that is locked later; rows 5 through
            // lastRow minus one are read.
            int lastRow = this.FindLastRow();
            for (int rowIndex = 5; rowIndex < lastRow; rowIndex++)
            {
                // Reads the displayed text of the Key cell, so the key is taken as the cell shows
                // it.
                String cellValue = (string)sheet.Cells[rowIndex, InstanceManager.Instance.ExcelPopulator.ColumnNames[ExcelConstants.LocaleUserFieldsInv["Key"]]].Text;
                // When the same key is in two rows, only the first row is kept.
                if (!String.IsNullOrEmpty(cellValue) && !issuesToBeRefreshed.ContainsKey(cellValue)) issuesToBeRefreshed.Add(cellValue, rowIndex);
            }
            // Keyed by the fetched issue and mapped to its sheet row. Keys for which GetIssue
            // returns null are dropped, so their rows get the formatting reset but no new data.
            Dictionary<RemoteIssue, int> refreshedIssues = new Dictionary<RemoteIssue, int>();
            foreach (var entry in issuesToBeRefreshed)
            {
                RemoteIssue issue = InstanceManager.Instance.JiraConnector.GetIssue(entry.Key);
                if (issue != null) refreshedIssues.Add(issue, entry.Value);
   
            }
            List<string> fields = GetAllHeaders();
 
            // Unlocks every cell and then relocks row 4, so once protection is restored only the
            // header row stays locked.
            this.UnProtectSheet();
            sheet.Cells.Locked = false;
            sheet.Rows[4, System.Reflection.Missing.Value].Locked = true;
            // Clears bold and sets the interior to ColorIndex 2 on every data row before any data
            // is rewritten.
            for (int rowIndex = 5; rowIndex < lastRow; rowIndex++)
            {
                sheet.Rows[rowIndex, System.Reflection.Missing.Value].Font.Bold = false;
                sheet.Rows[rowIndex, System.Reflection.Missing.Value].Interior.ColorIndex = 2; 

            }
            foreach (var refrIssue in refreshedIssues)
            {
                PopulateRowDropdowns(refrIssue.Value, refrIssue.Key.key);
                // Field i goes to column i + 1, matching the 1-based numbering in columnNames;
                // protection is lifted and restored around each cell write.
                for (int columnIndex = 0; columnIndex < fields.Count; columnIndex++)
                {
                    this.UnProtectSheet();
                    FillCellWithIssueData(fields[columnIndex], refrIssue.Key, refrIssue.Value, columnIndex + 1);
                    ProtectSheet();
                }
            }
            // Column widths are fitted once, after all rows are written.
            sheet.Cells.Columns.AutoFit();
            this.ProtectSheet();
                      
            DateTime refreshEnded = DateTime.Now;
            System.Windows.Forms.MessageBox.Show("Refreshing ended at: " + refreshEnded);
        }

    }
}
