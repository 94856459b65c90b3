/*
 * Groups the worksheet's issue rows in the outline by their parent column, moves rows, and looks
 * up which fields a project's issue type or a single issue allows. makeGroups and ungroupAllGroups
 * both treat row 5 up to the first empty row found through column 4 as the data area, so rows 1–4
 * are never grouped. The field lookups read from the shared MetaFileIO, which loads a project's
 * create metadata on demand before its issue types are searched.
 */
using System;
using ExcelConnector.UI;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Extensions;
using ExcelConnector.REST.Models;
using Newtonsoft.Json;
using log4net;
using ExcelConnector.CreateMeta;
using System.Runtime.InteropServices;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        //sorting
        private void makeGroups(bool asc, bool sort)
        {
            // Puts each group's summary row, with its expand and collapse button, above the
            // grouped rows instead of below them.
            Sheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
            int pColumn = GetIndexOfColumnByHeader("parent");
            int emptyRow = getFirstEmptyRow(4);
            for (int i = 5; i < emptyRow; i++)
            {
                string tmp = Sheet.Cells[i, pColumn].Value;
                if (!String.IsNullOrWhiteSpace(tmp))
                {
                    // Moves i across the run of consecutive rows with the same parent value. For
                    // example, if rows 7 to 9 hold the same key, start is 7 and end is 9, and the
                    // for loop's i++ then resumes at row 10.
                    int start = i, end;
                    while (true)
                    {
                        string value = Sheet.Cells[i + 1, pColumn].Value;
                        if (String.IsNullOrWhiteSpace(value))
                        {
                            end = i;
                            break;
                        }
                        if (tmp.Equals(value))
                        {
                            i++;
                        }
                        else
                        {
                            end = i;
                            break;
                        }
                    }
                    // The run is grouped only when the row lookup for its parent key does not
                    // return -1.
                    if (getRowNumberByIssueKey(Sheet.Cells[i, pColumn].Value) != -1)
                    {
                        if (sort)
                        {
                            sortRange(asc, start, end);
                        }

                        // The address is written end:start, and Excel accepts this reversed order
                        // as the same rows.
                        Sheet.Rows[end + ":" + start, Type.Missing].Group();
                    }
                }
            }
        }

        public void ungroupAllGroups()
        {
            try
            {
                // Ungroup raises a COMException when the rows hold no outline group, and that
                // exception is logged and ignored here.
                Sheet.Rows[5 + ":" + getFirstEmptyRow(4), Type.Missing].Ungroup();
            }
            catch (COMException)
            {
                LogExtensions.Trace(log, "Cannot ungroup if there are no groups.");
            }
        }

        //moving
        private void moveRowUnderAnother(int moveRowIndex, int underRowIndex)
        {
            Range moveRow = Sheet.Range[Sheet.Cells[moveRowIndex, 1], Sheet.Cells[moveRowIndex, FindLastColumn(4)]];
            Range underRow = Sheet.Range[Sheet.Cells[underRowIndex, 1], Sheet.Cells[underRowIndex, FindLastColumn(4)]];
            // Cut plus Insert moves the cells from column 1 to the last column found on row 4 into
            // underRowIndex's position and shifts the existing cells down. Equal indices are
            // skipped, since they would cut and reinsert the same row.
            if (moveRowIndex != underRowIndex)
                underRow.Insert(XlInsertShiftDirection.xlShiftDown, moveRow.Cut(Type.Missing));
        }

        //metaFile
        private Dictionary<string, MetaField> getFieldsForProject(string projName, string issueTypeName)
        {
            MetaFileIO metaFile = globals.MetaFileIO;
            List<Project> projects = metaFile.getProjects();
            Project searchedProject = new Project();
            foreach(Project project in projects)
            {
                if(project.Name.Equals(projName))
                {
                    searchedProject = project;
                    break;
                }
            }
            // An unmatched name leaves the blank Project created above. In either case, null
            // IssueTypes causes the metadata to be loaded for that one project before the search
            // below.
            if (searchedProject.IssueTypes == null)
            {
                HashSet<string> filesToLoad = new HashSet<string>();
                filesToLoad.Add(projName);
                metaFile.fillCreateMetaDetailsForProject( filesToLoad);
            }
            Dictionary<string, MetaField> fields = new Dictionary<string, MetaField>();
            // This loop searches the same list again. If several issue types share the name, the
            // last one's fields win, and when nothing matches the result is an empty dictionary.
            foreach (Project project in projects)
            {
                if(project.Name.Equals(projName))
                {
                    foreach(IssueType type in project.IssueTypes)
                    {
                        if (type.Name.Equals(issueTypeName))
                        {
                            fields = type.Fields;
                        }
                    }
                }
            }

            return fields;
        }

        private bool availableField(MetaFileIO metaFile, string issueKey, string field, string projectName)
        {
            Dictionary<string, MetaField> fields = metaFile.getEditMetaForIssue(issueKey);
            Agile service = Globals.Ribbons.ExcelConnectorRibbon.helper.Agile;

            // The sprint field counts as unavailable when the project has no sprints, even if the
            // issue's edit metadata lists it.
            if(field.Equals(metaFile.getSprintFieldKey()) && service.getSprintNamesForProject(projectName).Count == 0)
            {
                return false;
            }
            if(field.Equals("attachment"))
            {
                return false;
            }
            // Any other field is available only if its key appears in the issue's edit metadata.
            if (fields.Keys.Contains(field))
            {
                return true;
            }
            else
                return false;
        }
    }
}
