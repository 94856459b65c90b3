/*
 * Fills the filter and project ribbon combo boxes from the connector's favourite filters and
 * project list. Each box's text is set to its first item when any items exist. Both methods clear
 * the items first, so repeated calls rebuild the lists instead of appending to them.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Excel2JIRA;
using Excel2JIRA.Log;
using Excel2JIRA.Ribbon;

namespace Excel2JIRA.Ribbon {
    class RibbonComboBoxHelper {
        public static List<IDictionary<string, string>> GetFavouriteFiltersItems(JIRARibbon jiraRibbon) {
            jiraRibbon.cbFilters.Items.Clear();
            foreach (RibbonDropDownItem item in jiraRibbon.cbFilters.Items)
                jiraRibbon.cbFilters.Items.Remove(item);

            List<IDictionary<string, string>> userFavouriteFilters = InstanceManager.Instance.JiraConnector.UserFavouriteFilters;

            foreach (IDictionary<string, string> filter in userFavouriteFilters) {
                if (filter != null) {
                    string name;
                    filter.TryGetValue("name", out name);
                    string issuesCount;
                    filter.TryGetValue("issuesCount", out issuesCount);
                    // Only filters with at least one issue get an item. A missing issuesCount
                    // leaves the string null, which Convert.ToInt64 turns into 0, so that filter
                    // is skipped; a non-numeric count throws FormatException.
                    if (Convert.ToInt64(issuesCount) >= 1) {
                        RibbonDropDownItem item = jiraRibbon.Factory.CreateRibbonDropDownItem();
                        item.Label = name + " (" + issuesCount + " issue(s))";
                        jiraRibbon.cbFilters.Items.Add(item);
                    }
                }
            }

            if (jiraRibbon.cbFilters.Items.Count != 0)
                jiraRibbon.cbFilters.Text = jiraRibbon.cbFilters.Items[0].Label;

            // Returns every favourite filter from the connector, including those not shown, so
            // list positions need not line up with the combo box items.
            return userFavouriteFilters;
        }


        public static void GetProjectItems(JIRARibbon jiraRibbon) {
            jiraRibbon.cbProject.Items.Clear();
            foreach (RibbonDropDownItem item in jiraRibbon.cbProject.Items)
                jiraRibbon.cbProject.Items.Remove(item);

            var projectKeyList = InstanceManager.Instance.JiraConnector.AllProjects;

            foreach (String pjKey in projectKeyList) {
                RibbonDropDownItem item = jiraRibbon.Factory.CreateRibbonDropDownItem();
                item.Label = pjKey;
                jiraRibbon.cbProject.Items.Add(item);
            }

            if (projectKeyList.Length > 0)
                jiraRibbon.cbProject.Text = jiraRibbon.cbProject.Items[0].Label;
        }
    }
}
