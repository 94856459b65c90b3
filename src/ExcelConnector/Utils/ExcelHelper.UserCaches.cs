/*
 * Builds caches of JIRA users for autofill and offers small worksheet utilities.
 * updateAssignableUsersPerProjectsFromSheet is the main path. It refreshes column locations and
 * reads project names from the sheet's data rows. It then turns those names into keys using the
 * project metadata from globals.MetaFileIO. Last, it clears AssignableUsersPerProject and refills
 * it with one user list per key from globals.JiraConnector. updateCachedReporters replaces
 * Reporters, and clearColumns wipes header rows 3 and 4 and resets columnLocations.
 */
using ExcelConnector.CreateMeta;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.REST.Models;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ExcelConnector.Utils
{
    public partial class ExcelHelper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Methods related to getting users for field autofill

        /// <summary>
        /// Any exception is logged and yields an empty set, so the caller then fetches no users at
        /// all.
        /// </summary>
        private HashSet<string> getProjectNamesFromSheet()
        {
            try
            {
                int projectColumnIndex = GetIndexOfColumnByHeader("project");
                HashSet<string> uniqueProjectNames = new HashSet<string>();
                // Reads from row 5 up to, but not including, the row returned by
                // getFirstEmptyRow(4); if that returns 8, rows 5, 6 and 7 are read.
                for (int row = getFirstEmptyRow(4), currentRow = 5; currentRow < row; currentRow++)
                {
                    // An empty cell casts to null, which is added to the set like any name.
                    string projectKey = (string)Sheet.Cells[currentRow, projectColumnIndex].Value;
                    uniqueProjectNames.Add(projectKey);
                }
                return uniqueProjectNames;
            }
            catch (Exception e)
            {
                log.Error("Error during getting projects: " + e.Message);
                log.ErrorStackTrace(e);
                return new HashSet<string>();
            }
        }
        private HashSet<string> getProjectKeysFromGivenProjectNames(HashSet<string> projectNames)
        {
            MetaFileIO metaFileIO = globals.MetaFileIO;
            List<Project> projectMetaList = metaFileIO.getProjects();
            HashSet<string> projectKeyList = new HashSet<string>();
            foreach (Project project in projectMetaList)
            {
                // Names with no matching project are left out, so the result can be smaller than
                // the input.
                if (projectNames.Contains(project.Name))
                {
                    projectKeyList.Add(project.Key);
                    // Stops scanning once every requested name has found a key.
                    if (projectNames.Count == projectKeyList.Count)
                    {
                        break;
                    }
                }
            }
            return projectKeyList;

        }

        public void updateAssignableUsersPerProjectsFromSheet()
        {
            // Runs first so the project column is found from current column positions.
            getColumnLocations();
            HashSet<string> uniqueProjectNames = getProjectNamesFromSheet();
            HashSet<string> projectKeyList = getProjectKeysFromGivenProjectNames(uniqueProjectNames);
            getAssignableUsersPerProjects(projectKeyList);
        }
        private void getAssignableUsersPerProjects(HashSet<string> projectKeyList)
        {
            JiraFacade jiraFacade = globals.JiraConnector;
            // Cleared before refilling so projects from an earlier run do not linger.
            AssignableUsersPerProject.Clear();
            List<UserField> assignableUsersForProject;
            foreach (string projectKey in projectKeyList)
            {
                assignableUsersForProject = jiraFacade.getAssignableUsersFields(projectKey);
                AssignableUsersPerProject.Add(projectKey, assignableUsersForProject);
            }
        }
        #endregion

        #region Methods to update user caches


        public void updateCachedReporters()
        {
            JiraFacade jiraFacade = globals.JiraConnector;
            // The count is only logged; the cache is replaced by the full list fetched next.
            int reporterCount = jiraFacade.getReportersCount();
            log.Debug("Found " + reporterCount + " potential reporters in JIRA");
            Reporters = jiraFacade.getReporters();
        }
        #endregion

        #region Methods for various backend communications with the sheet or worksheet

        public bool IsEditing()
        {
            Microsoft.Office.Interop.Excel.Application app = Sheet.Application;
            // Setting Interactive throws while a cell is in edit mode, and that exception is the
            // signal; if Interactive is already false, no probe is made and the result is false.
            if (app.Interactive == true)
            {
                try
                {
                    app.Interactive = false;
                    app.Interactive = true;
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Please stop editing a cell before sending issues to JIRA.");
                    return true;
                }
            }
            return false;
        }

        public void clearColumns()
        {
            // Clears content and formatting from column 1 to the last column FindLastColumn finds
            // in row 4.
            Range range = Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[4, FindLastColumn(4)]];
            range.Clear();
            columnLocations = new Dictionary<string, int>();
        }
        #endregion
    }
}
