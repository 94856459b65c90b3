/*
 * Recolors cells after an edit in the data rows below header row 4, so that the color shows
 * whether a cell was changed, is editable, required, optional or locked. Colors are decided from
 * project and issue-type metadata read through globals.MetaFileIO. For each edited row that has a
 * key, the handler loads that row's field metadata, fetching it and inserting columns first when
 * it is missing. Each edited column is then handled in one of three ways: an edit on an existing
 * issue is marked and fields it cannot change are locked; a row keyed "%" is fully repainted from
 * create metadata; a cell already locked with index 15 may be unlocked and reprocessed. The
 * handler relies on the Sheet field and on usedRowsAfterSelection being set beforehand.
 */
using ExcelConnector.CreateMeta;
using ExcelConnector.REST;
using ExcelConnector.REST.Models;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        //Event Handler for response fields.
        public void CellChangeEvent(Range target)
        {
            var metaFileIO = globals.MetaFileIO;
            // Stored in a field so it can be compared with usedRowsAfterSelection, the row count
            // recorded before the edit.
            usedRowsAfterChange = Sheet.UsedRange.Rows.Count;
            
            // Runs only when the edit starts below header row 4, starts no lower than the row
            // before getFirstEmptyRow(4), and the used row count has not shrunk since selection.
            // For example, if the first empty row is 10, an edit starting in rows 5 to 9
            // qualifies.
            if (target.Row > 4 && target.Row <= getFirstEmptyRow(4) - 1 && usedRowsAfterChange >= usedRowsAfterSelection)
            {
                // Header lookups resolve column positions by name, so the handler keeps working
                // when columns are reordered.
                var issueKeyHeader = GetIndexOfColumnByHeader("issueKey");
                var issueTypeHeader = GetIndexOfColumnByHeader("issuetype");
                var projectHeader = GetIndexOfColumnByHeader("project");
                // Columns to the right of this last header column are ignored further down.
                int lastcolumn = FindLastColumn(4);
                Dictionary<string, MetaField> fields = new Dictionary<string, MetaField>();

                // Each row of a multi-row edit is handled on its own, using the project and issue
                // type found in that row.
                foreach (Range r in target.Rows)
                {
                    string issueKey;
                    // A direct string cast fails when the cell holds a non-string value such as a
                    // number, so the catch converts the value instead.
                    try { issueKey = (string)Sheet.Cells[r.Row, issueKeyHeader].Value; }
                    catch (Exception e) { issueKey = Convert.ToString(Sheet.Cells[r.Row, issueKeyHeader].Value); }
                    // Rows without a key are left untouched.
                    if (issueKey == null)
                    {
                        continue;
                    }
                    // Keeps the whole-row marking below to once per row, however many of its
                    // columns were edited.
                    bool flag = false;
                    var issueType = (string)Sheet.Cells[r.Row, issueTypeHeader].Value;
                    var project = (string)Sheet.Cells[r.Row, projectHeader].Value;
                    // When a project's metadata is not cached yet, this returns null, which
                    // triggers the reload below.
                    fields = getFieldsForProject(project, issueType);

                    if (fields == null)
                    {
                        var p = new HashSet<string>();
                        p.Add(project);
                        // Loads create metadata for just this project. The columns are then
                        // inserted with an empty issue list, and the lookup is repeated so the
                        // fields are available.
                        metaFileIO.fillCreateMetaDetailsForProject(p);
                        var issueS = new List<Issue>();
                        insertColumnsToSheet(issueS, p, null);
                        fields = getFieldsForProject(project, issueType);
                    }
                    foreach (Range cc in target.Columns)
                    {
                        // Edited cells beyond the last header column get no coloring.
                        if (cc.Column <= lastcolumn)
                        {

                            // Row 4 holds the field names, so h is the field id for this column.
                            var h = (string)Sheet.Cells[4, cc.Column].Value;
                            // Reads the key again for this column, with the same cast fallback
                            // used for the row.
                            try { issueKey = (string)Sheet.Cells[r.Row, issueKeyHeader].Value; }
                            catch (Exception e) { issueKey = Convert.ToString(Sheet.Cells[r.Row, issueKeyHeader].Value); }

                            // Cells already locked with index 15 go to the final else branch.
                            // Project and issuetype cells are always reprocessed here, because
                            // their validity can change with their own value.
                            if (Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex != 15 || h.Equals("issuetype") || h.Equals("project"))
                            {
                                // A key of "%" sends the row to create-metadata coloring. Any
                                // other key is treated as an existing issue being edited.
                                if (!issueKey.Equals("%"))
                                {
                                    // Index 40 marks the edited cell itself.
                                    Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 40;
                                    if (!flag)
                                    {
                                        flag = true;                                       
                                        // On the row's first edited cell, cells that are white (2)
                                        // or have no fill (-4142, xlColorIndexNone) get index 36
                                        // to flag the row as changed. If the edited column is
                                        // issueKey, every cell in the row gets 36.
                                        for (int j = 1; j <= lastcolumn; j++)
                                        {
                                            if (Sheet.Cells[r.Row, j].Interior.ColorIndex == 2 || Sheet.Cells[r.Row, j].Interior.ColorIndex == -4142 || h.Equals("issueKey"))
                                            {
                                                Sheet.Cells[r.Row, j].Interior.ColorIndex = 36;
                                            }
                                        }
                                    }
                                    //get project details.
                                    Project jiraProject = metaFileIO.getProjectMetaByName(project);
                                    Dictionary<String, MetaField> issueFields = new Dictionary<String, MetaField>();
                                    //get issue fields.
                                    if (jiraProject != null)
                                    {
                                        // When several issue types share the name, the last match
                                        // sets issueFields. If the project is unknown, issueFields
                                        // stays empty.
                                        foreach (IssueType i in jiraProject.IssueTypes)
                                        {
                                            if (i.Name == issueType)
                                            {
                                                issueFields = i.Fields;
                                            }
                                        }
                                    }
                                    //fields that are not editable get colored.
                                    if (!availableField(metaFileIO, issueKey, h, project) && !h.Equals("issueKey") && !h.Equals("project"))
                                    {
                                        // The time estimate columns are not fields of their own
                                        // here. They stay editable as long as the issue type has a
                                        // timetracking field.
                                        if (h == "timeoriginalestimate" || h == "timeestimate")
                                        {
                                            if (!issueFields.ContainsKey("timetracking"))
                                                Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 15;
                                        }
                                        else
                                        {
                                            Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 15;
                                        }                                       
                                    }
                                    else if (h.Equals("project"))
                                    {
                                        
                                        // The project cell is locked when it is empty or names a
                                        // project not listed in the meta file. p is checked for
                                        // null first, so ToString on the value is not reached for
                                        // an empty cell.
                                        var p = (string)Sheet.Cells[r.Row, cc.Column].Value;                              
                                        var projectsArray = metaFileIO.getProjectsNamesFromMetaFile();

                                        if (p == null || p.Equals("") || !projectsArray.Contains(Sheet.Cells[r.Row, cc.Column].Value.ToString()))
                                        {
                                            Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 15;
                                        }
                                    }
                                    else if (h.Equals("issuetype"))
                                    {
                                        // Reached only when availableField allowed issuetype. An
                                        // empty type is still locked.
                                        var selectedType = (string)Sheet.Cells[r.Row, cc.Column].Value;
                                        if (selectedType == null || selectedType.Equals(""))
                                        {
                                            Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 15;
                                        }
                                    }
                                }
                                else
                                {
                                    // Repaints every header column of the "%" row from create
                                    // metadata, not just the edited cell.
                                    for (int j = 1; j <= lastcolumn; j++)
                                    {
                                        // This reuses h, so after the loop h holds the last
                                        // column's header rather than the edited one.
                                        h = (string)Sheet.Cells[4, j].Value;
                                        if (!h.Equals("issueKey"))
                                        {
                                            fields.TryGetValue(h, out MetaField f);
                                            // Time estimate columns take their required flag and
                                            // dropdown from the timetracking field.
                                            if (h == "timeoriginalestimate" || h == "timeestimate")
                                            {
                                                fields.TryGetValue("timetracking", out f);
                                            }
                                            if (f != null)
                                            {
                                                if (f.Required)
                                                {
                                                    // Required fields get index 50, unless the cell
                                                    // already has index 3, which is left as it is.
                                                    if (Sheet.Cells[r.Row, j].Interior.ColorIndex != 3)
                                                    {
                                                        Sheet.Cells[r.Row, j].Interior.ColorIndex = 50;
                                                    }
                                                }
                                                else
                                                {
                                                    Sheet.Cells[r.Row, j].Interior.ColorIndex = 35;
                                                }
                                                // Only columns with create metadata get a dropdown,
                                                // built for this row's project and issue type.
                                                insertDropDown(r.Row, j, project, issueType);
                                            }
                                            else
                                            {
                                                if (h.Equals("project"))
                                                {
                                                    Sheet.Cells[r.Row, j].Interior.ColorIndex = 50;
                                                }
                                                else if (h.Equals("issuetype"))
                                                {
                                                    // issuetype becomes required (50) once a project is
                                                    // filled in. Until then it stays locked, since valid
                                                    // types depend on the project.
                                                    if (!string.IsNullOrEmpty(Sheet.Cells[r.Row, projectHeader].Value))
                                                    {
                                                        Sheet.Cells[r.Row, j].Interior.ColorIndex = 50;
                                                    }
                                                    else
                                                    {
                                                        Sheet.Cells[r.Row, j].Interior.ColorIndex = 15;
                                                    }
                                                }
                                                else if(!fields.ContainsKey(h))
                                                {                                                    
                                                    // Any other column with no create metadata for this
                                                    // project and type is locked.
                                                    Sheet.Cells[r.Row, j].Interior.ColorIndex = 15;
                                                }
                                            }
                                            if (h.Equals("reporter"))
                                            {

                                                // Writing the cell would raise this same change
                                                // event again, so the handler is detached around the
                                                // write and attached afterwards.
                                                disableEventHandlerOnSheet();
                                                if (string.IsNullOrEmpty(Sheet.Cells[r.Row, j].Value))
                                                {
                                                    // Only an empty reporter is filled, with the
                                                    // logged-in user's name, so a value the user typed
                                                    // is kept.
                                                    Sheet.Cells[r.Row, j].Value = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector.getLoggedInUserName();
                                                }
                                                addEventHandlerToSheet();
                                            }

                                        }
                                        else
                                        {                                       
                                            // The key column of a "%" row gets any hyperlink
                                            // removed and is shown as optional (35).
                                            Sheet.Cells[r.Row, j].Hyperlinks.Delete();
                                            Sheet.Cells[r.Row, j].Interior.ColorIndex = 35;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Locked-cell path: here the cell has index 15 and its header is
                                // neither issuetype nor project.
                                try { issueKey = (string)Sheet.Cells[r.Row, issueKeyHeader].Value; }
                                catch (Exception e) { issueKey = Convert.ToString(Sheet.Cells[r.Row, issueKeyHeader].Value); }
                                var dropdownField = (string)Sheet.Cells[4, cc.Column].Value;
                                if (dropdownField.Equals("issuetype"))
                                {
                                    var projectsArray = metaFileIO.getProjectsNamesFromMetaFile();
                                    var fieldArray = Sheet.Cells[r.Row, cc.Column].Value;
                                    if (fieldArray != null && !fieldArray.Equals(""))
                                    {
                                        Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 40;
                                    }
                                }

                                if (!issueKey.Equals("%"))
                                {
                                    // If the field has become editable for this issue, the lock is
                                    // cleared to white (2). The whole handler then runs again, and
                                    // this cell now takes the edited-cell path.
                                    if (availableField(metaFileIO, issueKey, dropdownField, project))
                                    {
                                        Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 2;
                                        // The recursive call reprocesses the entire target. This
                                        // loop still carries on with its remaining rows and
                                        // columns once the call returns.
                                        CellChangeEvent(target);
                                    }
                                }
                                else
                                {
                                    // For a "%" row, a locked cell is unlocked to optional first,
                                    // then upgraded to required (50) if its create metadata says
                                    // so.
                                    Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 35;
                                    issueType = (string)Sheet.Cells[r.Row, issueTypeHeader].Value;
                                    project = (string)Sheet.Cells[r.Row, projectHeader].Value;         
                                    // Fields are looked up again from the row's current project
                                    // and issue type, which may differ from the values read at the
                                    // start of the row.
                                    fields = getFieldsForProject(project, issueType);
                                    var header = (string)Sheet.Cells[4, cc.Column].Value;
                                    fields.TryGetValue(header, out MetaField f);
                                    if (f != null)
                                    {
                                        if (f.Required)
                                        {
                                            Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 50;
                                        }
                                        else
                                        {
                                            Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 35;
                                        }
                                    }

                                    // An edit to the key column of a "%" row removes the issue
                                    // link and recolors the row's fields by required or optional.
                                    if (cc.Column == GetIndexOfColumnByHeader("issueKey"))
                                    {
                                        Sheet.Cells[r.Row, cc.Column].Hyperlinks.Delete();
                                        Sheet.Cells[r.Row, cc.Column].Interior.ColorIndex = 35;
                                        // The bound is recomputed from FindLastColumn(4) on every
                                        // pass. Columns without metadata keep their current color.
                                        for (int j = 1; j < FindLastColumn(4); j++)
                                        {
                                            var head = (string)Sheet.Cells[4, j].Value;
                                            fields.TryGetValue(head, out MetaField fi);
                                            if (fi != null)
                                            {
                                                if (fi.Required)
                                                {
                                                    Sheet.Cells[r.Row, j].Interior.ColorIndex = 50;
                                                }
                                                else
                                                {
                                                    Sheet.Cells[r.Row, j].Interior.ColorIndex = 35;
                                                }
                                            }
                                        }
                                    }
                                                                       
                                }
                            }
                        }                       
                    }
                }
            }
        }
    }
}
