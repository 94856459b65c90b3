/*
 * Builds the two header rows of an issue worksheet and sets in-cell list validation on single
 * cells. insertColumnsToSheet gathers field keys and display names from the meta file and from the
 * issues, writes names to row 3 and keys to row 4, hides row 4, freezes the rows above row 5 and
 * rebuilds the column map through getColumnLocations. getValuesForDropdown picks the allowed
 * values of one field for one project and issue type from the meta file, and insertDropDown turns
 * such a list into a validation list on one cell. The header code reads and refreshes the
 * columnLocations map and Sheet that the rest of ExcelHelper shares.
 */
using ExcelConnector.CreateMeta;
using ExcelConnector.Extensions;
using ExcelConnector.REST.Models;
using log4net;
using System;
using System.Windows.Forms;


namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Keys come from three sources in this order: the issue-type metadata of each named
        /// project, then each issue's edit metadata, then each issue's fields. A later source only
        /// adds keys not yet seen, so the first display name found for a key is kept. Keys taken
        /// from the issues are looked up in allFields outside the try block, so a key missing there
        /// throws to the caller before any cell is written. With oldColumnPositions the header is
        /// rewritten from column 1 in that order; without it, only new keys are appended after the
        /// existing columns.
        /// </summary>
        public void insertColumnsToSheet(System.Collections.Generic.List<Issue> issues, System.Collections.Generic.HashSet<string> projectsInIssues, System.Collections.Generic.Dictionary<string, int> oldColumnPositions = null)
        {
            ExcelConnector.CreateMeta.MetaFileIO meta = Globals.Ribbons.ExcelConnectorRibbon.helper.MetaFileIO;
            // Keyed by field key, so each field yields at most one column however many projects or
            // issues report it.
            System.Collections.Generic.Dictionary<string, string> toDisplay = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.Dictionary<string, MetaField> allFields = meta.getAllFields();
            foreach (string project in projectsInIssues)
            {
                Project proj = meta.getProjectMetaByName(project);
                // A project absent from the meta file, or one without issue types, adds no
                // columns.
                if (proj == null || proj.IssueTypes == null)
                    continue;
                foreach (IssueType issueType in proj.IssueTypes)
                {
                    if (issueType.Fields == null)
                    {
                        log.Debug("No fields in issueType: " + issueType.Name);
                        continue;
                    }
                    foreach (var field in issueType.Fields)
                    {
                        if (!toDisplay.ContainsKey(field.Key))
                        {
                            toDisplay.Add(field.Key, field.Value.Name);
                        }
                    }
                }
            }
            // When time tracking is present, its three parts get columns of their own;
            // timetracking itself is in the skip list below, so it never gets one.
            if (toDisplay.ContainsKey("timetracking"))
            {
                if (!toDisplay.ContainsKey("timeestimate"))
                    toDisplay.Add("timeestimate", allFields["timeestimate"].Name);
                if (!toDisplay.ContainsKey("timeoriginalestimate"))
                    toDisplay.Add("timeoriginalestimate", allFields["timeoriginalestimate"].Name);
                if (!toDisplay.ContainsKey("timespent"))
                    toDisplay.Add("timespent", allFields["timespent"].Name);
            }
            foreach (Issue issue in issues)
            {
                foreach (var field in issue.Editmeta.Fields)
                {
                    if (!toDisplay.ContainsKey(field.Key))
                    {
                        toDisplay.Add(field.Key, allFields[field.Key].Name);
                    }
                }
                foreach (var field in issue.Fields)
                {
                    if (!toDisplay.ContainsKey(field.Key))
                    {
                        toDisplay.Add(field.Key, allFields[field.Key].Name);
                    }
                }
            }
            // One past the number of mapped columns, e.g. 5 mapped columns give 6; a value of 1
            // means the sheet has no mapped columns yet.
            int lastCol = columnLocations.Count + 1;
            try
            {
                if (oldColumnPositions != null)
                {
                    int currCID = 1;
                    bool issueKeyInserted = false;
                    // Only the enumeration order of oldColumnPositions is used, not its int
                    // values. An old key no longer in toDisplay is dropped, and each placed key is
                    // removed from toDisplay so the next loop only appends fields that are new.
                    foreach (var key in oldColumnPositions)
                    {
                        if (toDisplay.ContainsKey(key.Key))
                        {
                            Sheet.Cells[3, currCID].Value = toDisplay[key.Key];
                            Sheet.Cells[4, currCID].Value = key.Key;
                            toDisplay.Remove(key.Key);
                            currCID++;
                        }
                        // The Key column is written at the place issueKey held in the old layout.
                        if (key.Key == "issueKey")
                        {
                            Sheet.Cells[3, currCID].Value = "Key";
                            Sheet.Cells[4, currCID].Value = "issueKey";
                            currCID++;
                            issueKeyInserted = true;
                        }
                    }
                    // Remaining fields follow the old ones; e.g. old order issueKey, summary plus
                    // a new priority field gives Key in column 1, summary in 2 and priority in 3.
                    foreach (var field in toDisplay)
                    {
                        // These keys never get a column. The match is case-sensitive, so
                        // "issuekey" here is not the "issueKey" header key.
                        if (field.Key == "aggregatetimespent" || field.Key == "thumbnail" || field.Key == "aggregatetimeoriginalestimate" || field.Key == "timetracking" || field.Key == "aggregatetimeestimate" || field.Key == "aggregateprogress" || field.Key == "worklog" || field.Key == "lastViewed" || field.Key == "issuekey")
                            continue;
                        Sheet.Cells[3, currCID].Value = field.Value;
                        Sheet.Cells[4, currCID].Value = field.Key;
                        currCID++;
                    }
                    // If the old layout had no issueKey, the Key column goes after all other
                    // fields.
                    if (!issueKeyInserted)
                    {
                        Sheet.Cells[3, currCID].Value = "Key";
                        Sheet.Cells[4, currCID].Value = "issueKey";
                    }
                }
                else
                {
                    // Keys that already have a column are dropped so the loop below only appends
                    // new fields.
                    foreach (var key in columnLocations)
                    {
                        if (toDisplay.ContainsKey(key.Key))
                        {
                            toDisplay.Remove(key.Key);
                        }
                    }
                    // On a sheet with no mapped columns, Key takes column 1 and the fields start
                    // at column 2.
                    if (lastCol == 1)
                    {
                        Sheet.Cells[3, lastCol].Value = "Key";
                        Sheet.Cells[4, lastCol].Value = "issueKey";
                        lastCol += 1;
                    }
                    foreach (var field in toDisplay)
                    {
                        if (field.Key == "aggregatetimespent" || field.Key == "thumbnail" || field.Key == "aggregatetimeoriginalestimate" || field.Key == "timetracking" || field.Key == "aggregatetimeestimate" || field.Key == "aggregateprogress" || field.Key == "worklog" || field.Key == "lastViewed" || field.Key == "issuekey")
                            continue;
                        Sheet.Cells[3, lastCol].Value = field.Value;
                        Sheet.Cells[4, lastCol].Value = field.Key;
                        lastCol += 1;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while writing the header is reported as a column limit error. The
                // method then returns before bolding, hiding row 4, refreshing the column map and
                // freezing panes.
                log.Error("Cannot render JIRA worksheet in this file due to column count limit. Please make sure you are using Excel Connector in .xlsx file: " + e.Message);
                log.ErrorStackTrace(e);
                System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, "Cannot render JIRA worksheet in this file due to column count limit. Please make sure you are using Excel Connector in .xlsx file.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return;
            }
            // Row 3 holds the visible display names; row 4 holds the field keys and is hidden from
            // the user.
            Sheet.Rows[3].Font.Bold = true;
            hideRow(4);
            if (Properties.Settings.Default != null && Properties.Settings.Default.AutoFitColumns)
            {
                Sheet.Cells.Columns.AutoFit();
            }
            // Rebuilds the column map from the header just written so later column lookups see the
            // new layout.
            getColumnLocations();
            Sheet.Application.ActiveWindow.SplitRow = 4;
            Sheet.Application.ActiveWindow.FreezePanes = true;
            // The rebuild path never changes lastCol, so there the panels are shown only if the
            // sheet had mapped columns before the call.
            if (lastCol > 1)
                Globals.Ribbons.ExcelConnectorRibbon.showColumnDepentantPanels();
        }
        /// <summary>
        /// Returns an empty list when the issue type is not found, when it has no fields, or when
        /// the field matches none of the three cases below. While searching, it collects the names
        /// of all the project's issue types for the issuetype field. If two types share a name, the
        /// last one wins.
        /// </summary>
        private System.Collections.Generic.List<string> getValuesForDropdown(string project, string issueType, string field)
        {
            ExcelConnector.CreateMeta.MetaFileIO meta = globals.MetaFileIO;
            System.Collections.Generic.List<IssueType> issueTypeMeta = meta.getIssueTypesForProjectFromMetaFile(project);
            IssueType targetType = null;
            System.Collections.Generic.List<string> issueTypes = new System.Collections.Generic.List<string>();
            if (issueTypeMeta != null)
            {
                foreach (IssueType type in issueTypeMeta)
                {
                    issueTypes.Add(type.Name);
                    if (type.Name.Equals(issueType))
                    {
                        targetType = type;
                    }
                }
            }
            System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
            if (targetType == null)
            {
                log.Debug("Cannot find issueType for project=" + project + ", issueType=" + issueType + ", field=" + field);
                return values;
            }
            if (targetType.Fields == null)
            {
                log.Debug("No fields in issueType: " + targetType.Name);
                return values;
            }
            System.Collections.Generic.List<string> normalDropdownFields = new System.Collections.Generic.List<string>();
            normalDropdownFields.Add("priority");
            normalDropdownFields.Add("fixVersions");
            normalDropdownFields.Add("versions");
            normalDropdownFields.Add("components");
            // Only these four standard fields take their list from the Name of each allowed value,
            // and only when the issue type defines the field.
            if (normalDropdownFields.Contains(field) && targetType.Fields.ContainsKey(field))
            {
                foreach (AllowedValues allowedValue in targetType.Fields[field].AllowedValues)
                {
                    values.Add(allowedValue.Name);
                }
            }
            else if (field.Equals("issuetype"))
            {
                // The issuetype field lists every issue type of the project, whatever the type's
                // own field metadata says.
                values = issueTypes;
            }
            else if (field.Contains("custom") && targetType.Fields.ContainsKey(field) && targetType.Fields[field].AllowedValues != null)
            {
                foreach (AllowedValues allowedValue in targetType.Fields[field].AllowedValues)
                {
                    if (allowedValue.Children != null)
                    {
                        foreach (ExcelConnector.REST.Models.AllowedValuesChild child in allowedValue.Children)
                        {
                            values.Add(allowedValue.Value + " - " + child.Value);
                        }
                    }
                    else
                    {
                        values.Add(allowedValue.Value);
                    }
                }
            }
            return values;
        }
        /// <summary>
        /// Replaces any validation on one cell with an in-cell list of the given values.
        /// </summary>
        public void insertDropDown(int row, int column, System.Collections.Generic.List<string> values)
        {
            try
            {
                // Excel parses a literal validation list with the current culture's list
                // separator, so joining with it keeps each value a separate choice.
                string allValues = string.Join(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, values.ToArray());
                Microsoft.Office.Interop.Excel.Range range = Sheet.Cells[row, column];
                // Existing validation is removed first because Add fails on a cell that already
                // has validation.
                range.Validation.Delete();
                // The information alert style warns on a value outside the list but still lets the
                // user keep it.
                range.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateList, Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertInformation,
                    Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlBetween, allValues, Type.Missing);
                
                int issuetypeColumn = GetIndexOfColumnByHeader("issuetype");
                // A blank cell is rejected only in the issuetype column; blanks are accepted in
                // every other column.
                range.Validation.IgnoreBlank = column != issuetypeColumn;
                range.Validation.InCellDropdown = true;
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failure after the Delete call can leave
                // the cell with no validation at all.
                log.Error("Unexpected exception: " + e.Message);
                log.ErrorStackTrace(e);
            }
        }
    }
}
