/*
 * Copies one Excel cell into the JIRA RemoteIssue being built for a row. SetColumnValue reads the
 * cell at the given row and column of the shared sheet and skips it if it is null, empty or has
 * interior ColorIndex 1. It maps the column header to a standard field name through a locale table
 * and writes the value into the matching issue field, turning names into ids through the cached
 * data processor or the JIRA connector. Other columns are treated as custom fields and appended to
 * issue.customFieldValues with type-specific formatting. Because the issue is passed by ref,
 * calling this once per column fills one issue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Interop.Excel;
using Excel2JIRA.JiraSoapService;
using System.Globalization;
using Excel2JIRA.Constants;

namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {
        /// <summary>
        /// Set the value of remote issue based on data from excel
        /// </summary>
        /// <param name="rowIndex">row index</param>
        /// <param name="columnIndex">column index</param>
        /// <param name="columnName">column name</param>
        /// <param name="issue">remote issue</param>
        /// <param name="projectKey">project key</param>
        private void SetColumnValue(int rowIndex, int columnIndex, string columnName, string projectKey, ref RemoteIssue issue, List<string> requiredFields)
        {
            // The null test comes first so ToString is never called on a null value. A cell with
            // ColorIndex 1 counts as empty here, so it can still raise the required-field
            // exception in the else branch.
            if (sheet.Cells[rowIndex, columnIndex].Value != null
                && (sheet.Cells[rowIndex, columnIndex].Value.ToString() != "")
                && (sheet.Cells[rowIndex, columnIndex].Interior.ColorIndex != 1))
            {
                // All later parsing and splitting works on this text form of the cell value, not
                // on the typed value Excel returned.
                var currentValue = Convert.ToString(sheet.Cells[rowIndex, columnIndex].Value);
                string columnNameUser;

                // Localized headers map to the English names used in the switch below, and unknown
                // headers pass through unchanged. The custom-field branch still looks up fields by
                // the original columnName, not by this mapped name.
                if(ExcelConstants.LocaleUserFields.ContainsKey(columnName))
                    columnNameUser = ExcelConstants.LocaleUserFields[columnName];
                else
                    columnNameUser = columnName;

                // Cases are matched exactly and are case-sensitive, so a header that differs only
                // in case or spacing falls through to the custom-field branch.
                switch (columnNameUser)
                {
                    case "Affects Version/s":
                        // Pieces are not trimmed, so "1.0, 2.0" gives "1.0" and " 2.0", and the
                        // second one, with its leading space, is passed to the version lookup as
                        // is.
                        var affectsVersionsNames = currentValue.Split(',');
                        // One RemoteVersion per comma-separated piece, each carrying both the text
                        // name and the id resolved for this project.
                        RemoteVersion[] affectsVersions = new RemoteVersion[affectsVersionsNames.Length];
                        for (int i = 0; i < affectsVersionsNames.Length; i++)
                        {
                            RemoteVersion affectsVersion = new RemoteVersion();
                            affectsVersion.name = affectsVersionsNames[i];
                            affectsVersion.id = InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, affectsVersionsNames[i]);
                            affectsVersions[i] = affectsVersion;
                        }
                        issue.affectsVersions = affectsVersions;
                        break;
                    case "Assignee":
                        // The cell holds a full name, and the connector turns it into the username
                        // JIRA expects.
                        issue.assignee = InstanceManager.Instance.JiraConnector.GetUsernameByFullName(currentValue);
                        break;
                    case "Component/s":
                        // Components use the same untrimmed comma split as versions, with ids
                        // resolved per project.
                        var componentsNames = currentValue.Split(',');
                        RemoteComponent[] components = new RemoteComponent[componentsNames.Length];
                        for (int i = 0; i < componentsNames.Length; i++)
                        {
                            RemoteComponent component = new RemoteComponent();
                            component.name = componentsNames[i];
                            component.id = InstanceManager.Instance.CachedDataProcessor.TranslateComponentName(projectKey, componentsNames[i]);
                            components[i] = component;
                        }

                        issue.components = components;
                        break;
                    case "Description":
                        issue.description = currentValue;
                        break;
                    case "Due Date":
                        // DateTime.Parse uses the current culture; text it cannot read throws a
                        // FormatException out of this method.
                        issue.duedate = DateTime.Parse(currentValue);
                        break;
                    case "Environment":
                        issue.environment = currentValue;
                        break;
                    case "Fix Version/s":
                        var fixVersionsNames = currentValue.Split(',');
                        RemoteVersion[] fixVersions = new RemoteVersion[fixVersionsNames.Length];
                        for (int i = 0; i < fixVersionsNames.Length; i++)
                        {
                            RemoteVersion fixVersion = new RemoteVersion();
                            fixVersion.name = fixVersionsNames[i];
                            fixVersion.id = InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, fixVersionsNames[i]);
                            fixVersions[i] = fixVersion;
                        }
                        issue.fixVersions = fixVersions;
                        break;
                    case "Priority":
                        // The priority name is turned into an id through the project-scoped cache.
                        issue.priority = InstanceManager.Instance.CachedDataProcessor.TranslatePriorityName(projectKey, currentValue);
                        break;
                    case "Reporter":
                        issue.reporter = InstanceManager.Instance.JiraConnector.GetUsernameByFullName(currentValue);
                        break;
                    case "Issue Type":
                        // The issue type is resolved by the connector using both the type name and
                        // the project key.
                        issue.type = InstanceManager.Instance.JiraConnector.GetIssueTypeIdByName(currentValue, projectKey);
                        break;
                    case "Summary":
                        issue.summary = currentValue;
                        break;
                    default:
                        // Columns that are neither standard fields nor known custom fields are
                        // ignored without error.
                        if (InstanceManager.Instance.JiraConnector.IsCustomField(columnName))
                        {
                            // cf is filled according to the field type, or set to null to mean
                            // that nothing is added for this cell.
                            RemoteCustomFieldValue cf = new RemoteCustomFieldValue();
                            var customFieldType = InstanceManager.Instance.JiraConnector.GetCustomFieldType(columnName);

                            switch (customFieldType)
                            {
                                case "NumberCFType":
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    double value;
                                    // NumberStyles.Any with the current culture accepts group
                                    // separators, signs and currency symbols. In en-US, "1,234.5"
                                    // parses to 1234.5 and is sent as "1234.5". Text that fails to
                                    // parse drops the field without error.
                                    if (double.TryParse(currentValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out value))
                                        cf.values = new string[] { value.ToString() };
                                    else
                                        cf = null;
                                    break;
                                case "SelectCFType":
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    // Select values are sent as the raw cell text, with no id
                                    // lookup.
                                    cf.values = new string[] { currentValue };
                                    break;
                                case "RenderableTextCFType":
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    cf.values = new string[] { currentValue };
                                    break;
                                case "MultiUserCFType":
                                    // Each comma-separated full name is turned into a username in
                                    // the order given, again without trimming.
                                    var listOfUsers = currentValue.Split(',');
                                    var listOfUsernames = new List<string>();
                                    for(int i = 0; i < listOfUsers.Length; i++)
                                        listOfUsernames.Add(InstanceManager.Instance.JiraConnector.GetUsernameByFullName(listOfUsers[i]));
                                    
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    cf.values = listOfUsernames.ToArray();
                                    break;
                                case "UserCFType":
                                    String user = currentValue;
                                    user = InstanceManager.Instance.JiraConnector.GetUsernameByFullName(user);
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    cf.values = new string[] { user };
                                    break;
                                case "MultiSelectCFType":
                                    var listOfValues = currentValue.Split(',');
                                    var listOfTranslatedValues = new List<string>();
                                    for (int i = 0; i < listOfValues.Length; i++)
                                        listOfTranslatedValues.Add(InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldVauleName(projectKey, listOfValues[i], customFieldType));
                                    
                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    cf.values = listOfValues.ToArray();
                                    break;
                                case "DateCFType":
                                    // Date fields format with the connector's UserLocale, while
                                    // the DateTime case below uses JIRALocale.
                                    var jiraLocale = InstanceManager.Instance.JiraConnector.UserLocale;
                                    DateTimeFormatInfo customCultureDateFormatInfo = null;
                                    try
                                    {
                                        // Passing false for useOverride takes the culture's
                                        // default settings and ignores Windows user overrides. If
                                        // the name is not a culture .NET knows, the constructor
                                        // throws and the catch retries with a shorter name; a
                                        // failure in the retry propagates.
                                        customCultureDateFormatInfo = new CultureInfo(jiraLocale, false).DateTimeFormat;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The fallback keeps only the language part before the
                                        // first '-' or '_', so "de-AT" becomes "de". A name without
                                        // either is kept whole.
                                        jiraLocale = jiraLocale.Split('-', '_')[0];
                                        customCultureDateFormatInfo = new CultureInfo(jiraLocale, false).DateTimeFormat;
                                    }

                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    // The cell text is parsed in the current culture and then
                                    // printed with the configured DateFormat pattern in the JIRA
                                    // culture, so a pattern containing MMM gives month
                                    // abbreviations in that culture's language.
                                    cf.values = new string[] { DateTime.Parse(currentValue).ToString(Excel2JIRA.Properties.Settings.Default.DateFormat.ToString(), customCultureDateFormatInfo) };
                                    break;
                                case "DateTimeCFType":
                                    var jiraLocal = InstanceManager.Instance.JiraConnector.JIRALocale;
                                    DateTimeFormatInfo customCultureDateFormatInfoCF = null;
                                    try
                                    {
                                        customCultureDateFormatInfoCF = new CultureInfo(jiraLocal, false).DateTimeFormat;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Same language-only fallback as in the date case, here
                                        // applied to JIRALocale; if this retry also fails, the
                                        // exception propagates.
                                        jiraLocal = jiraLocal.Split('-', '_')[0];
                                        customCultureDateFormatInfoCF = new CultureInfo(jiraLocal, false).DateTimeFormat;
                                    }

                                    cf.customfieldId = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(columnName);
                                    // The configured DateTimeFormat pattern is applied with the
                                    // JIRA culture's designators and month names.
                                    var cResult = DateTime.Parse(currentValue).ToString(Excel2JIRA.Properties.Settings.Default.DateTimeFormat.ToString(), customCultureDateFormatInfoCF);
                                    // 't' is the .NET AM/PM specifier. Cultures with empty AM/PM
                                    // designators print nothing for it, so "AM" or "PM" is appended
                                    // to keep the text parseable as a 12-hour time.
                                    if (Excel2JIRA.Properties.Settings.Default.DateTimeFormat.ToString().Contains('a') ||
                                        Excel2JIRA.Properties.Settings.Default.DateTimeFormat.ToString().Contains('t'))
                                    {
                                        // A suffix is added only when neither "AM" nor "PM"
                                        // already appears. The hour comes from parsing the cell
                                        // again, so an hour of 9 adds "AM" and an hour of 13 adds
                                        // "PM".
                                        if (!cResult.Contains("PM") && !cResult.Contains("AM"))
                                            cResult = cResult + (DateTime.Parse(currentValue).Hour < 12 ? "AM" : "PM");
                                    }

                                    cf.values = new string[] { cResult };
                                    break;
                                default:
                                    // Custom field types not listed above are skipped by leaving
                                    // cf null.
                                    cf = null;
                                    break;
                            }

                            if (cf != null)
                            {
                                // The array grows by exactly one per added field: the old entries
                                // are copied into a new array that is one longer, and cf goes in
                                // the last slot. Entries keep the order of the calls, and adding
                                // the same field twice gives two entries.
                                if (issue.customFieldValues != null && issue.customFieldValues.Length > 0)
                                {
                                    var originalCustomFieldValues = issue.customFieldValues;
                                    issue.customFieldValues = new RemoteCustomFieldValue[originalCustomFieldValues.Length + 1];
                                    for (int i = 0; i < originalCustomFieldValues.Length; i++)
                                        issue.customFieldValues[i] = originalCustomFieldValues[i];
                                    
                                    issue.customFieldValues[issue.customFieldValues.Length - 1] = cf;
                                }
                                else
                                {
                                    // The first custom field found for this issue creates a
                                    // one-element array.
                                    issue.customFieldValues = new RemoteCustomFieldValue[] { cf };
                                }
                            }
                        }
                        break;
                }
            }
            else if (requiredFields.IndexOf(columnName) >= 0)
            {
                // Thrown for a required column whose cell is empty or has ColorIndex 1. The
                // message is the column name followed by " is required!", and fields set by
                // earlier calls stay on the issue.
                throw new Exception(columnName + " is required!");
            }
        }
    }
}
