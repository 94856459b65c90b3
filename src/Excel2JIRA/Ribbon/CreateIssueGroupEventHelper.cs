/*
 * Adds a JIRA issue from the sheet in three steps: start a draft row, then confirm it or cancel
 * it. Starting checks that the project chosen in cbProject exists, disables the other ribbon
 * controls and asks the populator for a draft row. Confirming builds a RemoteIssue from that row,
 * sends it to JIRA, writes the returned issue back and filters the sheet to its key. Cancelling
 * removes the draft row. Start and confirm run only while the connector's token is valid. All
 * three methods log failures with an error code and show them in the summary dialog.
 */
using Excel2JIRA.JiraSoapService;
using System;
using System.Collections.Generic;
using Excel2JIRA;
using Excel2JIRA.Log;
using System.Windows.Forms;

namespace Excel2JIRA.Ribbon
{
    class CreateIssueGroupEventHelper
    {

        public static void CreateNewIssue(JIRARibbon jiraRibbon)
        {
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                try
                {
                    if (jiraRibbon.cbProject.Text != null && jiraRibbon.cbProject.Text != "")
                    {
                        // The project text is expected to end in "- KEY". For "Web Portal - WEB"
                        // the last "-" is at index 11, and adding 2 skips the dash and the space,
                        // leaving "WEB".
                        string key = jiraRibbon.cbProject.Text.Substring(jiraRibbon.cbProject.Text.LastIndexOf("-") + 2);
                        if (InstanceManager.Instance.JiraConnector.DoesProjectExists(key))
                        {
                            // Controls are disabled before the draft row is added. If the
                            // populator reports failure, they are enabled again so the ribbon is
                            // not left locked.
                            RibbonUIHelper.DisableControlsForIssueCreate(jiraRibbon);
                            bool result = InstanceManager.Instance.ExcelPopulator.CreateRowForNewIssue(jiraRibbon.cbProject.Text);
                            if (!result)
                            {
                                RibbonUIHelper.EnableControls(jiraRibbon);
                            }
                        }
                        else
                        {
                            MessageBox.Show("You must select valid project!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("You must select project first!");
                    }

                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR14: " + e.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR14ST: " + e.StackTrace);
                    
                    Mainframe.summaryForm.printMessage("ERROR14: " + e.Message);
                    Mainframe.summaryForm.printMessage(e.StackTrace);
      
                    Mainframe.summaryForm.ShowDialog();
                }
            }
        }

        public static void ConfirmCreate(JIRARibbon jiraRibbon)
        {
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                try
                {
                    // The key is found here by " - " rather than "-". For "Web Portal - WEB" the
                    // match is at index 10, and adding 3 gives "WEB", the same key as in
                    // CreateNewIssue.
                    string projectKey = jiraRibbon.cbProject.Text.Substring(jiraRibbon.cbProject.Text.LastIndexOf(" - ") + 3);
                    // The populator is given the project's required field names to build the issue
                    // from the draft row. If it returns null, nothing is sent and the controls
                    // stay disabled, so the draft remains open.
                    RemoteIssue newCreatedIssue = InstanceManager.Instance.ExcelPopulator.CreateNewIssue(projectKey, new List<string>(InstanceManager.Instance.JiraConnector.GetRequiredFieldsForCreate(projectKey)));
                    if (newCreatedIssue != null)
                    {
                        // JIRA's reply replaces the local object, so the key shown and stored
                        // below is the one JIRA assigned.
                        newCreatedIssue = InstanceManager.Instance.JiraConnector.CreateNewIssue(newCreatedIssue);
                        InstanceManager.Instance.ExcelPopulator.CreateNewIssue(newCreatedIssue);
                        MessageBox.Show("Created issue: " + newCreatedIssue.key);
                        InstanceManager.Instance.ExcelPopulator.SetKeyForNewIssue(newCreatedIssue.key);
                        RibbonUIHelper.EnableControls(jiraRibbon);

                        // The search box, toggle state and clear-filter icon are set to match the
                        // sheet, which is now filtered to the new issue only.
                        jiraRibbon.tbSearch.Text = newCreatedIssue.key;
                        InstanceManager.Instance.ExcelPopulator.FilterSheetAfterIssueCreation(jiraRibbon.tbSearch.Text);
                        jiraRibbon.btnSearch.Checked = true;
                        jiraRibbon.btnSearch.OfficeImageId = "FilterClear";
                        jiraRibbon.btnSearch.Enabled = true;
                        InstanceManager.Instance.ExcelPopulator.UpdateIssueURLs();

                        RibbonUIHelper.DisableColumnManagement(jiraRibbon);
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR25: " + e.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR25ST: " + e.StackTrace);
                    
                    Mainframe.summaryForm.printMessage("ERROR25: " + e.Message);
                    Mainframe.summaryForm.printMessage(e.StackTrace);


                    Mainframe.summaryForm.ShowDialog();
                }
            }
        }

        public static void CancelCreate(JIRARibbon jiraRibbon)
        {
            try
            {
                // Cancelling does not check the token, because it only removes the draft row and
                // restores the controls.
                InstanceManager.Instance.ExcelPopulator.RemoveRowForNewIssue();
                RibbonUIHelper.EnableControls(jiraRibbon);
            }
            catch (Exception e)
            {
                Logger.WriteLog(LogLevel.ERROR, "ERROR13: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR13ST: " + e.StackTrace);
               
                Mainframe.summaryForm.printMessage("ERROR13: " + e.Message);
                Mainframe.summaryForm.printMessage(e.StackTrace);

                Mainframe.summaryForm.ShowDialog();
            }
        }
    }
}
