using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using log4net;
using Ninject;
using static ExcelConnector.Api.REST.Models.ServerInfo;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Utils
{
    /// <summary>
    /// Adds in-cell list validation to sheet cells, with values taken from issue-type metadata,
    /// sprint names or user-field ranges.
    /// </summary>
    public class Dropdowns
    {
        private readonly IActiveSheetService activeSheetService;
        private readonly IMetaService metaService;
        private readonly IAgileService agileService;
        private readonly ILocationService locationService;
        private readonly IDropdownMetaData dropdownMetaData;

        private readonly IUserFieldMetaData userFieldMetaData;

        private readonly IReporterFieldMetaData reporterFieldMetaData;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [Inject]
        public Dropdowns(
            IActiveSheetService activeSheetService,
            IAgileService agileService,
            IMetaService metaService,
            ILocationService locationService,
            IDropdownMetaData dropdownMetaData,
            IUserFieldMetaData userFieldMetaData,
            IReporterFieldMetaData reporterFieldMetaData
        )
        {
            this.agileService = agileService;
            this.metaService = metaService;
            this.activeSheetService = activeSheetService;
            this.locationService = locationService;

            this.dropdownMetaData = dropdownMetaData;
            this.userFieldMetaData = userFieldMetaData;
            this.reporterFieldMetaData = reporterFieldMetaData;
        }

        /// <summary>
        /// Returns an empty list when the issue type is not found or has no fields. For "issuetype"
        /// it returns every issue type name of the project.
        /// </summary>
        private List<string> GetValuesForDropdown(string project, string issueType, string field)
        {
            List<IssueType> issueTypes = metaService.GetIssueTypesForProjectFromMetaFile(project);
            IssueType issueTypeRes = null;

            List<string> issueTypeNames = new List<string>();

            if (issueTypes != null)
            {
                foreach (var issueTypeTemp in issueTypes)
                {
                    issueTypeNames.Add(issueTypeTemp.Name);
                    // The comparison is ordinal and case-sensitive. The loop does not stop at a
                    // match, because every name is needed for the issuetype field; if names
                    // repeat, the last match wins.
                    if (issueTypeTemp.Name.Equals(issueType))
                    {
                        issueTypeRes = issueTypeTemp;
                    }
                }
            }

            List<string> values = new List<string>();

            if (issueTypeRes == null)
            {
                log.Debug("Cannot find issueType for project=" + project + ", issueType=" + issueType + ", field=" + field);
            }
            else if (issueTypeRes.Fields == null)
            {
                log.Debug("No fields in issueType: " + issueTypeRes.Name);
            }
            else
            {
                // This branch is checked before the issuetype branch, so a listed field that the
                // issue type defines always takes its values from AllowedValues.
                if (NormalDropdowns.NORMAL_DROPDOWNS.Contains(field) && issueTypeRes.Fields.ContainsKey(field))
                {
                    foreach (var allwedValue in issueTypeRes.Fields[field].AllowedValues)
                    {
                        values.Add(allwedValue.Name);
                    }
                }
                else if (field.Equals("issuetype"))
                {
                    // The name list itself is returned, not a copy.
                    values = issueTypeNames;
                }
                else if (field.Contains("custom") && issueTypeRes.Fields.ContainsKey(field) && issueTypeRes.Fields[field].AllowedValues != null)
                {
                    values.AddRange(issueTypeRes.Fields[field].GetAllowedValues());
                }
            }

            return values;
        }

        /// <summary>
        /// Null or empty lists are skipped, so no empty list validation is created. Failures are
        /// logged and swallowed, and if one happens after Delete the cell is left without
        /// validation.
        /// </summary>
        public void InsertDropDown(int row, int column, List<string> values)
        {
            if (values == null || !values.Any())
            {
                return;
            }

            try
            {
                var listName = dropdownMetaData.CreateContent(values);
                Range cell = activeSheetService.Sheet.Cells[row, column];
                // Existing validation is removed first, because Validation.Add fails on a cell
                // that already has validation.
                cell.Validation.Delete();
                // With the information alert style, a value outside the list shows a message but
                // is still accepted.
                cell.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertInformation, XlFormatConditionOperator.xlBetween, listName, Type.Missing);
                int issueTypeIndex = locationService.GetIndexOfColumnByHeader("issuetype");
                // Only the issuetype column rejects a blank entry; every other column may be left
                // empty.
                bool ignoreBlank = column == issueTypeIndex ? false : true;
                cell.Validation.IgnoreBlank = ignoreBlank;
                cell.Validation.InCellDropdown = true;
                // Text format keeps chosen values, such as version strings, as typed, so Excel
                // does not turn them into numbers or dates.
                cell.NumberFormat = "@";
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception: " + e.Message);
                log.ErrorStackTrace(e);
            }
        }

        /// <summary>
        /// Outside the issuetype case, fieldKey must exist in issueType.Fields, otherwise the
        /// indexer throws; InitDropDowns checks this before calling.
        /// </summary>
        public void InsertDropDownWhileGettingIssues(int row, int column, string projectName, IssueType issueType, string fieldKey)
        {
            if (fieldKey.Equals("issuetype"))
            {
                InsertIssueTypeDropdown(row, column, projectName);
            }
            else if (ExcelConnector.Api.REST.Models.ServerInfo.isCloudPlatform() && issueType.Fields[fieldKey].Schema.Type.Equals("user"))
            {
                InsertUserDropDown(row, column, projectName);
            }
            else if (issueType.Fields[fieldKey].AllowedValues != null)
            {
                List<string> values = new List<string>(issueType.Fields[fieldKey].GetAllowedValues());
                if (values.Any())
                {
                    InsertDropDown(row, column, values);
                }
            }
        }

        public void InsertUserDropDown(int row, int column, string projectName)
        {
            // Row 3 holds each column's field key.
            string columnKey = activeSheetService.Sheet.Cells[3, column].Value;
            try
            {
                // A null range means there is no user list for this key, and the cell is left
                // unchanged.
                string rageOfContentForDropdown = GetRageOfContentForDropdown(columnKey, projectName);
                if(rageOfContentForDropdown == null)
                {
                    log.Warn($"Range of content not found for dropdown with column key: {columnKey} - skipping");
                    return;
                }
                Range cell = activeSheetService.Sheet.Cells[row, column];
                cell.Validation.Delete();
                cell.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertInformation, XlFormatConditionOperator.xlBetween,
                   rageOfContentForDropdown, Type.Missing);
                cell.Validation.IgnoreBlank = true;
                cell.Validation.InCellDropdown = true;
                cell.NumberFormat = "@";
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception: " + e.Message);
                log.ErrorStackTrace(e);
            }

        }

        /// <summary>
        /// Reporter uses its own range regardless of project; any other key, assignee included,
        /// uses the project's user range.
        /// </summary>
        private string GetRageOfContentForDropdown(string columnKey, string projectName)
        {
            switch (columnKey)
            {
                case "reporter":
                    return reporterFieldMetaData.CreateAbsoluteAdress();
                case "assignee":
                    return userFieldMetaData.CreateAbsoluteAdress(projectName);
                default:
                    return userFieldMetaData.CreateAbsoluteAdress(projectName);
            }
        }

        public void InsertIssueTypeDropdown(int row, int column, string projectName)
        {
            // The project name is converted to its key before the issue type names are looked up.
            InsertDropDown(row, column, new List<string>(metaService.GetIssueTypeNamesForProject(metaService.GetProjectKeyByName(projectName))));
        }

        /// <summary>
        /// Empty arguments are read from the row: the project and issuetype columns, plus the field
        /// key from header row 3. A column of -1 (no such header) does nothing.
        /// </summary>
        public void InsertDropDown(int row, int column, string project = "", string issueType = "", string fieldValue = "")
        {
            if (! (column == -1))
            {
                if (project.Equals(""))
                {
                    project = activeSheetService.Sheet.Cells[row, locationService.GetIndexOfColumnByHeader("project")].Value;
                }

                if (issueType.Equals(""))
                {
                    issueType = activeSheetService.Sheet.Cells[row, locationService.GetIndexOfColumnByHeader("issuetype")].Value;
                }

                if (fieldValue.Equals(""))
                {
                    fieldValue = activeSheetService.Sheet.Cells[3, column].Value;
                }
                string projectKey = metaService.GetProjectKeyByName(project);
                IssueType issueTypeObj = metaService.GetIssueTypeByName(projectKey, issueType);

                List<string> dropDownValues = new List<string>();

                // On cloud, user fields get the user range first. The allowed-value lookup below
                // still runs and, when it returns values, its InsertDropDown deletes and replaces
                // this validation.
                if (isCloudPlatform()
                    && issueTypeObj != null
                    && issueTypeObj.Fields.ContainsKey(fieldValue)
                    && issueTypeObj.Fields[fieldValue].Schema.Type.Equals("user"))
                {
                    InsertUserDropDown(row, column, project);
                }

                List<string> values = GetValuesForDropdown(projectKey, issueType, fieldValue);
                if (values.Count > 0)
                {
                    InsertDropDown(row, column, values);
                }
            }
        }

        /// <summary>
        /// Reapplies dropdowns on the issue's row and returns if the key is not on the sheet. The
        /// issuetype column uses the issue's own project and type, and the sprint column gets the
        /// project's sprint names.
        /// </summary>
        public void MoveDropdowns(Issue issue)
        {

            string customFieldSprintKey = metaService.GetSprintFieldKey();

            int row = locationService.GetRowNumberByIssueKey(issue.Key);
            if (row == -1)
            {
                return;
            }

            int keyColIndex = locationService.GetIndexOfColumnByHeader("issueKey");

            List<String> valuesList = new List<string>() { "priority", "fixVersions", "versions", "issuetype" };
            List<int> indexesList = new List<int>();
            foreach (string key in valuesList)
            {
                indexesList.Add(locationService.GetIndexOfColumnByHeader(key));
            }

            foreach (KeyValuePair<string, Models.Issues.Fields.Field> fieldsEntry in issue.Fields)
            {
                int column = locationService.GetIndexOfColumnByHeader(fieldsEntry.Key);
                if (fieldsEntry.Key.Equals("issuetype"))
                {
                    InsertDropDown(row, column, issue.Fields["project"].ViewableContent, fieldsEntry.Value.ViewableContent, "");
                }
                else if (fieldsEntry.Key.Equals(customFieldSprintKey))
                {
                    InsertDropDown(row, column, agileService.GetSprintNamesForProject(issue.Fields["project"].ViewableContent));
                }
                else
                {
                    InsertDropDown(row, column);
                }
            }
        }

        /// <summary>
        /// Issue j is written at row firstEmpty + j, so firstEmpty 10 with three issues fills rows
        /// 10, 11 and 12. Every issue must carry "project" and "issuetype" fields, or the indexer
        /// throws.
        /// </summary>
        internal void InitDropDowns(List<Issue> issues, int firstEmpty)
        {
            string customFieldSprintKey = metaService.GetSprintFieldKey();
            // Issue types are cached per project name and type name, so metadata is fetched once
            // per pair instead of once per issue. A null lookup result is cached as well.
            Dictionary<string, Dictionary<string, IssueType>> issueTypesByProject =
                new Dictionary<string, Dictionary<string, IssueType>>();

            for (int j = 0; j < issues.Count; j++)
            {
                string projectName = issues[j].Fields["project"].ViewableContent;
                string issueTypeName = issues[j].Fields["issuetype"].ViewableContent;

                if (!issueTypesByProject.ContainsKey(projectName))
                {
                    Dictionary<string, IssueType> issueTypesByName = new Dictionary<string, IssueType>
                        {
                            {
                                issueTypeName, metaService.GetIssueTypeByName(
                                    metaService.GetProjectKeyByName(projectName), issueTypeName
                                    )
                            }
                        };
                    issueTypesByProject.Add(projectName, issueTypesByName);
                }

                // This also runs right after a new project entry is created; that entry already
                // holds the type, so nothing is added twice.
                if (!issueTypesByProject[projectName].ContainsKey(issueTypeName))
                {
                    issueTypesByProject[projectName].Add(issueTypeName,
                        metaService.GetIssueTypeByName(metaService.GetProjectKeyByName(projectName), issueTypeName));
                }

                foreach (KeyValuePair<string, Models.Issues.Fields.Field> fieldsEntry in issues[j].Fields)
                {
                    int column = locationService.GetIndexOfColumnByHeader(fieldsEntry.Key);
                    if (column == -1)
                    {
                        continue; //column not found
                    }
                    if (fieldsEntry.Key.Equals(customFieldSprintKey))
                    {
                        // The sprint column gets sprint names whether or not the issue type
                        // defines the field.
                        InsertDropDown(firstEmpty + j, column, agileService.GetSprintNamesForProject(issues[j].Fields["project"].ViewableContent));
                    }
                    else
                    {
                        // An issue type that metadata did not find (null), or a field it does not
                        // define, gets no dropdown.
                        if (issueTypesByProject[projectName][issueTypeName]?.Fields.ContainsKey(fieldsEntry.Key) ?? false) {
                            InsertDropDownWhileGettingIssues(firstEmpty + j, column,
                                projectName, issueTypesByProject[projectName][issueTypeName], fieldsEntry.Key);
                        }
                    }
                }
            }
        }

    }
}
