using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel2JIRA.Log;
using Excel2JIRA.Properties;
using Excel2JIRA.JiraSoapService;

namespace Excel2JIRA.Ribbon.GroupEventHelpers
{
    /// <summary>
    /// This is the filter group event helper class. It contains the logic for handling event groups in the Filters group in the JIRA Insight tab
    /// </summary>
    class FiltersGroupEventHelper
    {
        /// <summary>
        /// Shared by every ribbon call and assigned only by RefreshFilters. GetFilterResults
        /// iterates it to find the filter id, so while it is null a filter load ends in the ERROR16
        /// handler.
        /// </summary>
        public static List<IDictionary<string, string>> currentUserFiltersData { get; set; }

        /// <summary>
        /// This function refreshes the JIRA Instance filter cache and also updates the filters drop-down control just after a successful file save.
        /// In:    jiraRibbon - the app ribbon instance which needs to be updated with the latest JIRA Instance filter list
        /// Out:   NA.
        /// </summary>
        public static void RefreshFilters(JIRARibbon jiraRibbon)
        {
            // An expired token skips the server call, clears the login state and hides the ribbon.
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                try
                {
                    //retrieve the list of all filters available to the current user from the JIRA server
                    currentUserFiltersData = RibbonComboBoxHelper.GetFavouriteFiltersItems(jiraRibbon);
                }
                catch (Exception exception)
                {
                    // The assignment above never happened, so the previously cached filter list
                    // stays in use.
                    Logger.WriteLog(LogLevel.ERROR, "ERROR15: " + exception.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR15ST: " + exception.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR15: " + exception.Message);
                    Mainframe.summaryForm.printMessage(exception.StackTrace);
                    Mainframe.summaryForm.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("Your session is timed out");
                InstanceManager.Instance.LoginState = false;
                RibbonUIHelper.HideRibbon(jiraRibbon);
            }
        }

        /// <summary>
        /// This function invokes the getFilterResults method in JiraInstance and retrieves the results and displays them in Excel
        /// In:    jiraRibbon - the app ribbon instance which allows access to the required UI controls
        /// Out:   NA.
        /// </summary>
        public static void GetFilterResults(JIRARibbon jiraRibbon)
        {
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                try
                {
                    // Empty combo text becomes null, which makes every Substring below throw, so
                    // nothing matches and the "doesn't exist" message is shown.
                    string filterdesc = jiraRibbon.cbFilters.Text != null && !jiraRibbon.cbFilters.Text.Equals(String.Empty) ? jiraRibbon.cbFilters.Text : null;

                    bool isdescFoundInSystem = false;
                    //Search if particular filter exists in Jira Insights
                    List<System.Collections.Generic.IDictionary<string, string>> userFavouriteFilters = InstanceManager.Instance.JiraConnector.UserFavouriteFilters;
                    foreach (System.Collections.Generic.IDictionary<string, string> filterDictionary in userFavouriteFilters)
                    {
                        if (filterDictionary != null)
                        {
                            // Only the text before the first "(" is compared, so "Bugs (12
                            // issue(s))" matches "Bugs (15 issue(s))" even when the issue count
                            // has changed.
                            filterDictionary.TryGetValue("name", out string filterName);
                            filterDictionary.TryGetValue("issuesCount", out string filterIssueCount);
                            String filterValue = filterName + " (" + filterIssueCount + " issue(s))";
                            // A null description or text without "(" makes Substring throw, and
                            // that entry is skipped.
                            try
                            {
                                if (filterValue.Substring(0, filterValue.IndexOf("(")).Equals(filterdesc.Substring(0, filterdesc.IndexOf("("))))
                                {
                                    isdescFoundInSystem = true;
                                    break;
                                }

                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }

                    if (isdescFoundInSystem)
                    {
                        // Example: "Bugs (12 issue(s))" becomes "Bugs (12 issue", then "Bugs",
                        // dropping the count and the space before it.
                        filterdesc = filterdesc.Substring(0, filterdesc.LastIndexOf('('));
                        filterdesc = filterdesc.Substring(0, filterdesc.LastIndexOf('(')-1);
                        // If no cached name matches, AddFilterResults receives no keys. There is
                        // no break, so the last matching name wins.
                        string[] issueKeys = new string[0];
                        // Existence is checked against the connector's list, but the id comes from
                        // the cache filled by RefreshFilters.
                        foreach (System.Collections.Generic.IDictionary<string, string> filterDictionary in currentUserFiltersData)
                        {

                            filterDictionary.TryGetValue("name", out string filterName);
                            if (filterName == filterdesc)
                            {
                                filterDictionary.TryGetValue("filterId", out string selectedFilterId);
                                // A missing filterId converts to 0. Non-numeric text throws
                                // FormatException and is reported as ERROR16.
                                issueKeys = InstanceManager.Instance.JiraConnector.GetIssuesForFavouriteFilters(System.Convert.ToInt64(selectedFilterId));
                            }
                        }

                        InstanceManager.Instance.ExcelPopulator.AddFilterResults(issueKeys, Properties.Settings.Default.AppendIssues);
                    }
                    else
                    {
                        MessageBox.Show("The filter you have chosen either doesn't exist or was deleted from Jira. Please refresh the list and try again.");
                    }

                }
                catch (Exception exception)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR16: " + exception.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR16ST: " + exception.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR16: " + exception.Message);
                    Mainframe.summaryForm.printMessage(exception.StackTrace);
                    Mainframe.summaryForm.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("Your session is timed out");
                InstanceManager.Instance.LoginState = false;
                RibbonUIHelper.HideRibbon(jiraRibbon);
            }
        }

        /// <summary>
        /// This function disables the actual search on user's intended JIRA filter and appends the results to the existing worksheet
        /// In:    jiraRibbon - the app ribbon instance which allows access to the required UI controls
        /// Out:   NA.
        /// </summary>
        public static void AppendIssues(JIRARibbon jiraRibbon)
        {
            // Saved right away, so the choice survives restarts and is read when GetFilterResults
            // loads issues.
            Properties.Settings.Default.AppendIssues = jiraRibbon.cbAppendIssues.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
