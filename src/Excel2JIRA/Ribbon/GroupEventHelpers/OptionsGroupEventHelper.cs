/*
 * Handlers for the ribbon's options actions: opening the column form to add or remove columns,
 * showing about-box info with a session check, and saving checkbox states to user settings. The
 * column handlers catch every exception, log it, print it to the summary form and show that form
 * modally. LicenseInfo prepares the about box before checking the token, and when the token is
 * invalid it clears the login state and hides the ribbon.
 */
using System;
using Excel2JIRA.Properties;
using Excel2JIRA.Log;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Excel2JIRA.Ribbon.GroupEventHelpers {
    class OptionsGroupEventHelper {
        public static void AddColumns(JIRARibbon jiraRibbon) {
            try {
                ColumnForm columnForm = new ColumnForm(true);
                columnForm.ShowDialog();
            } catch (Exception e) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR17: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR17ST: " + e.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR17: " + e.Message);
                Mainframe.summaryForm.printMessage(e.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void RemoveColumns(JIRARibbon jiraRibbon) {
            try {
                ColumnForm columnForm = new ColumnForm(false);
                columnForm.ShowDialog();
            } catch (Exception e) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR18: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR18ST: " + e.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR18: " + e.Message);
                Mainframe.summaryForm.printMessage(e.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        public static void LicenseInfo(JIRARibbon jiraRibbon) {
            RibbonUIHelper.PrepareAboutBoxInfo();

            if (!InstanceManager.Instance.JiraConnector.IsTokenValid) {
                MessageBox.Show("Your session is timed out");
                InstanceManager.Instance.LoginState = false;
                RibbonUIHelper.HideRibbon(jiraRibbon);
            }
        }

        public static void ShowSubtasks(JIRARibbon jiraRibbon) {
            Settings.Default.ShowSubtasks = jiraRibbon.cbSubtasks.Checked;
            Settings.Default.Save();
        }

        public static void BlockWorkLog(JIRARibbon jiraRibbon) {
            // The chained assignment gives all three estimate settings the checkbox value, and the
            // settings are saved before the populator's LockWorkLog runs.
            Settings.Default.OriginalEstimate = Settings.Default.RemainingEstimate = Settings.Default.TimeSpent = jiraRibbon.cbBlockWorkLog.Checked;
            Settings.Default.Save();

            InstanceManager.Instance.ExcelPopulator.LockWorkLog();
        }
    }
}
