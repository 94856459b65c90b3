/*
 * Writes one value of a JIRA issue into one cell of the sheet, and picks that value by the
 * column's header text. The header is first mapped through ExcelConstants.LocaleUserFields so that
 * localized names reach the same English case labels. A switch then does one of three things: it
 * copies a RemoteIssue field directly, it translates an ID through cachedDataProcessor, or it asks
 * InstanceManager.Instance.JiraConnector for derived data such as progress, estimates, sub-tasks
 * or custom field values. Dates are written as text in the thread's current culture, after the
 * matching NumberFormat has been set. The method also locks cells that must not be edited, so
 * callers rely on it both to fill and to protect each cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel2JIRA.Constants;
using Excel2JIRA.JiraSoapService;
using Microsoft.Office.Interop.Excel;

namespace Excel2JIRA
{
    partial class ExcelPopulator : ExcelWorker
    {
         /// <summary>
         /// Fills the cell at rowNumber and columnNumber with the value that columnName selects
         /// from issue. Locking happens in several places: once up front from the column's
         /// properties, and again inside some cases. Nothing here ever unlocks a cell, so a lock
         /// set early stays set even when a later branch writes a value.
         /// </summary>
         public void FillCellWithIssueData(string columnName, RemoteIssue issue,
                                          int rowNumber, int columnNumber)
        {
            // Spaces are stripped before the properties check, so "Due Date" is looked up as
            // "DueDate". The Σ columns and Sub-Tasks also check their own keys further down, for
            // example "Sum_Progress" and "Subtasks".
            if (IsPropertiesAvailable(columnName.Replace(" ", "")))
            {
                sheet.Cells[rowNumber, columnNumber].Locked = true;
            }

            // Handle localizations
            string localeColumnName;
            // The map is keyed by the raw header. A header that is not in the map is used
            // unchanged, so English headers go straight to the case labels below.
            if (ExcelConstants.LocaleUserFields.ContainsKey(columnName))
            {
                localeColumnName = ExcelConstants.LocaleUserFields[columnName];
            }
            else
            {
                localeColumnName = columnName;
            }
            // Case labels are the English field names. The default branch below still uses the
            // original columnName, not localeColumnName, when it looks up custom fields.
            switch (localeColumnName)
            {
                case "Key":
                    sheet.Cells[rowNumber, columnNumber].Value2 = issue.key;
                    break;
                case "Summary":
                    sheet.Cells[rowNumber, columnNumber].Value2 = issue.summary;
                    break;
                case "Description":
                    sheet.Cells[rowNumber, columnNumber].Value2 = issue.description;
                    break;
                case "Issue Type":
                    // The type ID is resolved to a display name through the connector, and the
                    // issue key is passed along with it.
                    string issueTypName = InstanceManager.Instance.JiraConnector.GetIssueTypeNameById(issue.type, issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = issueTypName;
                    // The check is an exact string comparison, so only a type name equal to
                    // "Sub-task" locks the cell.
                    if (issueTypName == "Sub-task")
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }
                    break;
                case "Priority":
                    // Priority, status and resolution are stored on the issue as IDs. Each is
                    // translated within the issue's project by cachedDataProcessor, so the text
                    // comes from cached per-project data.
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        cachedDataProcessor.TranslatePriorityID(issue.project, issue.priority);
                    break;
                case "Status":
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        cachedDataProcessor.TranslateStatusID(issue.project, issue.status);
                    break;
                case "Resolution":
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        cachedDataProcessor.TranslateResolutionID(issue.project, issue.resolution);
                    break;
                case "Assignee":
                    // Assignee and reporter hold user names, and the connector turns each into the
                    // user's full name for display.
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        InstanceManager.Instance.JiraConnector.GetFullUsername(issue.assignee);
                    break;
                case "Reporter":
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        InstanceManager.Instance.JiraConnector.GetFullUsername(issue.reporter);
                    break;
                case "Created":
                    // The format is set before the null check, so a Created cell with no date
                    // still carries the date-time format.
                    sheet.Cells[rowNumber, columnNumber].NumberFormat = dateTimeFormater;
                    if (issue.created != null)
                    {
                        DateTime created = issue.created.Value;
                        // Created and Updated are shifted to local time before formatting. Due
                        // Date and Resolved are formatted without that shift.
                        sheet.Cells[rowNumber, columnNumber].Value2 = created.ToLocalTime().ToString(dateTimeFormater,
                                                                                                    System.Threading.Thread.
                                                                                                        CurrentThread.
                                                                                                        CurrentCulture);
                    }
                    break;
                case "Updated":
                    sheet.Cells[rowNumber, columnNumber].NumberFormat = dateTimeFormater;
                    if (issue.updated != null)
                    {
                        DateTime updated = issue.updated.Value;
                        DateTime local = updated.ToLocalTime();

                        sheet.Cells[rowNumber, columnNumber].Value2 = local.ToString(dateTimeFormater,
                                                                                     System.Threading.Thread.CurrentThread
                                                                                         .CurrentCulture);
                    }
                    break;
                case "Due Date":
                    // Due Date uses the date-only format; when duedate is null the cell keeps the
                    // format but gets no value.
                    sheet.Cells[rowNumber, columnNumber].NumberFormat = dateFormater;
                    if (issue.duedate != null)
                    {
                        sheet.Cells[rowNumber, columnNumber].Value2 = issue.duedate.Value.ToString(dateFormater,
                                                                                                   System.Threading.
                                                                                                       Thread.CurrentThread
                                                                                                       .CurrentCulture);
                    }
                    break;
                case "Component/s":
                    // Each component ID is translated, and IDs that come back null are dropped.
                    // The remaining names are joined with a bare comma, so two components give,
                    // for example, "UI,Backend", and no components give an empty string.
                    List<string> components = new List<string>();
                    foreach (
                        RemoteComponent component in
                            issue.components)
                    {
                        string componentname = cachedDataProcessor.TranslateComponentID(issue.project, component.id);
                        if (componentname != null) components.Add(componentname);
                    }
                    sheet.Cells[rowNumber, columnNumber].Value2 = String.Join(",", components.ToArray());
                    break;
                case "Fix Version/s":
                    List<string> fixedVersions = new List<string>();
                    // Same pattern as components, applied to fixVersions. Versions that cannot be
                    // translated are skipped.
                    foreach (
                        RemoteVersion version in
                            issue.fixVersions)
                    {
                        string versionname = cachedDataProcessor.TranslateVersionID(issue.project, version.id);
                        if (versionname != null) fixedVersions.Add(versionname);
                    }
                    sheet.Cells[rowNumber, columnNumber].Value2 = String.Join(",", fixedVersions.ToArray());
                    break;
                case "Affects Version/s":
                    List<string> affectedVersions = new List<string>();
                    // Same pattern again for affectsVersions, using the same version translation
                    // as Fix Version/s.
                    foreach (
                        RemoteVersion version in
                            issue.affectsVersions)
                    {
                        string versionname = cachedDataProcessor.TranslateVersionID(issue.project, version.id);
                        if (versionname != null) affectedVersions.Add(versionname);
                    }
                    sheet.Cells[rowNumber, columnNumber].Value2 = String.Join(",", affectedVersions.ToArray());
                    break;
                case "Security Level":
                    RemoteSecurityLevel level = InstanceManager.Instance.JiraConnector.GetSecurityLevelForIssue(issue.key);
                    // When the connector finds no security level, the cell is set to an empty
                    // string so that any earlier content is cleared.
                    if (level != null)
                    {
                        sheet.Cells[rowNumber, columnNumber].Value2 = level.name;
                    }
                    else
                    {
                        sheet.Cells[rowNumber, columnNumber].Value2 = "";
                    }
                    break;
                case "Project":
                    // The issue stores only the project key, and the connector looks up the full
                    // project to show its name.
                    RemoteProject project = InstanceManager.Instance.JiraConnector.GetProjectByKey(issue.project);
                    sheet.Cells[rowNumber, columnNumber].Value2 = project.name;
                    break;
                case "Σ Progress":
                    // The percent sign is appended, so the cell holds text: a progress of 40
                    // becomes "40%". The Σ variant includes sub-tasks.
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        InstanceManager.Instance.JiraConnector.GetIssueProgressWithSubTasks(issue.key) + "%";
                    // Σ columns lock on their own property keys, because stripping spaces from "Σ
                    // Progress" at the top does not give "Sum_Progress".
                    if (IsPropertiesAvailable("Sum_Progress"))
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }    
                    break;
                case "Progress":
                    sheet.Cells[rowNumber, columnNumber].Value2 =
                        InstanceManager.Instance.JiraConnector.GetIssueProgress(issue.key) + "%";
                    break;
                case "Environment":
                    sheet.Cells[rowNumber, columnNumber].Value2 = issue.environment;
                    break;
                case "Votes":
                    sheet.Cells[rowNumber, columnNumber].Value2 = issue.votes;
                    break;
                case "Work Ratio":
                    // Work ratio is fetched per issue key from the connector and written as
                    // returned.
                    sheet.Cells[rowNumber, columnNumber].Value2 = InstanceManager.Instance.JiraConnector.GetWorkRatio(issue.key);
                    break;
                case "Sub-Tasks":
                    if (IsPropertiesAvailable("Subtasks"))
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }

                    // Sub-task data comes from the connector by issue key. The lock is applied
                    // before the value is written.
                    sheet.Cells[rowNumber, columnNumber].Value2 = InstanceManager.Instance.JiraConnector.GetSubTasks(issue.key);
                    break;
                case "Resolved":
                    // A default DateTime acts as the "no resolution date" marker. In that case the
                    // cell is blanked but keeps the date-time format.
                    DateTime resolvDate = InstanceManager.Instance.JiraConnector.GetResolutionDate(issue.key);
                    sheet.Cells[rowNumber, columnNumber].NumberFormat = dateTimeFormater;
                    if (resolvDate != new DateTime())
                    {
                        sheet.Cells[rowNumber, columnNumber].Value2 = resolvDate.ToString(dateTimeFormater,
                                                                                          System.Threading.Thread.
                                                                                              CurrentThread.
                                                                                              CurrentCulture);
                    }
                    else
                    {
                        sheet.Cells[rowNumber, columnNumber].Value2 = "";
                    }

                    break;
                case "Original Estimate":
                    // Estimates come back as seconds, and TranslateSecToEstimate turns each count
                    // into the text written to the cell. The same holds for Remaining Estimate and
                    // Time Spent.
                    long originalEstimate = InstanceManager.Instance.JiraConnector.GetOriginalEstimate(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(originalEstimate);
                    break;
                case "Remaining Estimate":
                    long remainingEstimate = InstanceManager.Instance.JiraConnector.GetRemainingEstimate(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(remainingEstimate);
                    break;
                case "Time Spent":
                    long timeSpent = InstanceManager.Instance.JiraConnector.GetTimeSpent(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(timeSpent);
                    break;
                //Σ - Add Subtask Time-Spent
                case "Σ Time Spent":
                    // The Σ time values include sub-tasks. Each is converted the same way and then
                    // locked when its Sum_ property is available.
                    long timeSpentWithSub = InstanceManager.Instance.JiraConnector.GetTimeSpentWithSubTasks(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(timeSpentWithSub);
                    if (IsPropertiesAvailable("Sum_Time_Spent"))
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }
                    break;
                //Σ - Add Subtask Original-Estimate
                case "Σ Original Estimate":
                    long originalEstimateWithSub = InstanceManager.Instance.JiraConnector.GetOriginalEstimateWithSubTasks(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(originalEstimateWithSub);
                    if (IsPropertiesAvailable("Sum_Original_Estimate"))
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }
                    break;
                //Σ - Add Subtask Remaining-Estimate
                case "Σ Remaining Estimate":
                    long remainingEstimateWithSub = InstanceManager.Instance.JiraConnector.GetRemainingEstimateWithSubTasks(issue.key);
                    sheet.Cells[rowNumber, columnNumber].Value2 = cachedDataProcessor.TranslateSecToEstimate(remainingEstimateWithSub);
                    if (IsPropertiesAvailable("Sum_Remaining_Estimate"))
                    {
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }
                    break;
                // Labels writes nothing and does not lock, so the cell keeps whatever it already
                // held.
                case "Labels":
                    break;
                // Anything not matched above is treated as a possible custom field, looked up by
                // the untranslated columnName.
                default:
                    // Process sets, singleSelects and other custom fields
                    if (InstanceManager.Instance.JiraConnector.IsCustomField(columnName))
                    {
                        // Get custom field's type
                        string cf_type = InstanceManager.Instance.JiraConnector.GetCustomFieldType(columnName);
                        // Get custom field's value. If value is not null, fill column with field's value
                        string customFieldValue = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, columnName);
                        // A null value marks a custom field type that is not supported. An empty
                        // string is a supported field with no value, and it leaves the cell blank.
                        if (customFieldValue != null)
                        {
                            // Date custom fields get the date-only format even when empty.
                            // Non-empty text is parsed and then reformatted.
                            if (string.Equals(cf_type, "DateCFType"))
                            {
                                sheet.Cells[rowNumber, columnNumber].NumberFormat = dateFormater;
                                if (!String.IsNullOrEmpty(customFieldValue))
                                {
                                    // DateTime.Parse reads the text with the current culture and
                                    // throws FormatException on text it cannot read; nothing here
                                    // catches it.
                                    DateTime tmpCFValue = DateTime.Parse(customFieldValue);
                                    sheet.Cells[rowNumber, columnNumber].Value2 =
                                        tmpCFValue.ToString(dateFormater, System.Threading.Thread.CurrentThread.CurrentCulture);
                                }
                            }
                            else
                            {
                                // Date-time custom fields follow the same steps as date fields,
                                // but use dateTimeFormater for both the cell format and the text.
                                if (string.Equals(cf_type, "DateTimeCFType"))
                                {
                                    sheet.Cells[rowNumber, columnNumber].NumberFormat = dateTimeFormater;
                                    if (customFieldValue != "")
                                    {
                                        DateTime tmpCFValue = DateTime.Parse(customFieldValue);
                                        sheet.Cells[rowNumber, columnNumber].Value2 =
                                            tmpCFValue.ToString(dateTimeFormater,
                                                                System.Threading.Thread.CurrentThread.CurrentCulture);
                                    }
                                }
                                else if (string.Equals(cf_type, "NumberCFType"))
                                {
                                    // For a number field with an empty value, the cell is cleared
                                    // through Value rather than left untouched.
                                    if ("".Equals(customFieldValue))
                                    {
                                        sheet.Cells[rowNumber, columnNumber].Value = "";
                                    }
                                    else
                                    {
                                        // The dot is swapped for the current culture's decimal separator
                                        // before parsing with the thread's current culture. For example,
                                        // "2.5" becomes "2,5" first in a culture that uses a comma.
                                        customFieldValue = customFieldValue.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                        // double.Parse uses the current culture, which matches the
                                        // separator swapped in just above.
                                        double tmpCFValue = double.Parse(customFieldValue);
                                        // The number is stored as a double through Value, so Excel
                                        // holds a real number here, unlike most columns, which
                                        // receive text.
                                        sheet.Cells[rowNumber, columnNumber].Value = tmpCFValue;
                                    }
                                }

                                else
                                {
                                    // Every other supported custom field type is copied as its raw
                                    // string.
                                    sheet.Cells[rowNumber, columnNumber].Value2 = customFieldValue;
                                }
                            }
                        }
                        else
                        {
                            // Prohibit editing for custom fields which type is not currently supported by the plugin:
                            sheet.Cells[rowNumber, columnNumber].Locked = true;
                        }
                    }
                    else
                    {
                        // Headers that are neither built-in fields nor custom fields are locked,
                        // so users cannot edit columns that have no mapping.
                        sheet.Cells[rowNumber, columnNumber].Locked = true;
                    }

                    break;
            }
        }
    }
}
