/*
 * Switches the JIRA ribbon between its logged-out, logged-in and issue-creation states by setting
 * Visible and Enabled on its controls, and shows the about box with license data.
 * ShowRibbonAfterLoggin and HideRibbon form one pair, and DisableControlsForIssueCreate and
 * EnableControls form another. Each pair sets the same controls to opposite values, so a control
 * added to one method must also be added to its partner.
 */
using System;
using System.Windows.Forms;
using Excel2JIRA.Ribbon.GroupEventHelpers;
using Excel2JIRA.Properties;
using Microsoft.Office.Tools.Ribbon;

namespace Excel2JIRA.Ribbon
{
    class RibbonUIHelper
    {
        /// <summary>
        /// Hides the login controls and reveals the working groups. It then restores three checkbox
        /// states from saved settings and loads the favourite filters and project list through
        /// RibbonComboBoxHelper.
        /// </summary>
        public static void ShowRibbonAfterLoggin(JIRARibbon jiraRibbon)
        {
            jiraRibbon.loginButton.Visible = jiraRibbon.cbRefresh.Visible = false;

            jiraRibbon.sendToJiraButton.Visible = jiraRibbon.refreshSheetButton.Visible = jiraRibbon.btnRefreshSelected.Visible =
            jiraRibbon.cbBlockWorkLog.Visible = jiraRibbon.boxColumns.Visible = jiraRibbon.cbSubtasks.Visible = jiraRibbon.aboutGroup.Visible =
            jiraRibbon.grFilter.Visible = jiraRibbon.filterGroup.Visible = jiraRibbon.newIssueGroup.Visible = true;

            jiraRibbon.cbSubtasks.Checked = Properties.Settings.Default.ShowSubtasks;
            jiraRibbon.cbBlockWorkLog.Checked = Properties.Settings.Default.OriginalEstimate;
            jiraRibbon.cbAppendIssues.Checked = Settings.Default.AppendIssues;
            // The returned filter data is kept in a static field of FiltersGroupEventHelper, where
            // it stays until the next call here replaces it.
            FiltersGroupEventHelper.currentUserFiltersData = RibbonComboBoxHelper.GetFavouriteFiltersItems(jiraRibbon);
            RibbonComboBoxHelper.GetProjectItems(jiraRibbon);
        }

        /// <summary>
        /// Changes visibility only, so checkbox states and the cached filter data stay as they
        /// were.
        /// </summary>
        public static void HideRibbon(JIRARibbon jiraRibbon)
        {
            jiraRibbon.loginButton.Visible = jiraRibbon.cbRefresh.Visible = true;
            jiraRibbon.sendToJiraButton.Visible = jiraRibbon.refreshSheetButton.Visible = jiraRibbon.btnRefreshSelected.Visible =
            jiraRibbon.cbSubtasks.Visible = jiraRibbon.boxColumns.Visible = jiraRibbon.cbBlockWorkLog.Visible = jiraRibbon.aboutGroup.Visible = 
            jiraRibbon.grFilter.Visible = jiraRibbon.filterGroup.Visible = jiraRibbon.newIssueGroup.Visible = false;
        }        

        /// <summary>
        /// Reads the license array afresh; it needs at least two entries, index 0 for the licensee
        /// and index 1 for the status, or indexing throws. ShowDialog is modal, so this returns
        /// only after the box is closed.
        /// </summary>
        public static void PrepareAboutBoxInfo()
        {
            String[] licenseInfo = LicenseManager.LicenseInfo;

            // Create an about box
            AboutBox aboutBox = new AboutBox();
            // Write License Information
            aboutBox.SetLicenseFor(licenseInfo[0]);
            aboutBox.SetLicenseStatus(licenseInfo[1]);
            // Show About Box
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Disables every item of five groups, column management and the project, search, sort and
        /// create controls. Only the create, cancel and legend controls are made visible.
        /// </summary>
        public static void DisableControlsForIssueCreate(JIRARibbon jiraRibbon)
        {
            foreach(RibbonControl item in jiraRibbon.JIRAGroup.Items)
            {
                item.Enabled = false;
            }

            foreach (RibbonControl item in jiraRibbon.optionsGroup.Items)
            {
                item.Enabled = false;
            }

            foreach (RibbonControl item in jiraRibbon.grFilter.Items)
            {
                item.Enabled = false;
            }

            foreach (RibbonControl item in jiraRibbon.aboutGroup.Items)
            {
                item.Enabled = false;
            }

            foreach (RibbonControl item in jiraRibbon.filterGroup.Items)
            {
                item.Enabled = false;
            }

            RibbonUIHelper.DisableColumnManagement(jiraRibbon);

            jiraRibbon.cbProject.Enabled = jiraRibbon.tbSearch.Enabled = jiraRibbon.btnAsc.Enabled = jiraRibbon.createNewIssueButton.Enabled =
                jiraRibbon.btnDesc.Enabled = false;

            jiraRibbon.btnCreateNew.Visible = jiraRibbon.btnCancelCreating.Visible = jiraRibbon.grLegend.Visible = true;
        }

        /// <summary>
        /// Reverses DisableControlsForIssueCreate. Items are enabled unconditionally, not restored
        /// to their earlier state, and the project combo box text is cleared.
        /// </summary>
        public static void EnableControls(JIRARibbon jiraRibbon)
        {
            foreach (RibbonControl item in jiraRibbon.JIRAGroup.Items)
            {
                item.Enabled = true;
            }

            foreach (RibbonControl item in jiraRibbon.optionsGroup.Items)
            {
                item.Enabled = true;
            }

            foreach (RibbonControl item in jiraRibbon.grFilter.Items)
            {
                item.Enabled = true;
            }

            foreach (RibbonControl item in jiraRibbon.aboutGroup.Items)
            {
                item.Enabled = true;
            }

            foreach (RibbonControl item in jiraRibbon.filterGroup.Items)
            {
                item.Enabled = true;
            }

            RibbonUIHelper.EnableColumnManagement(jiraRibbon);

            jiraRibbon.cbProject.Enabled = jiraRibbon.tbSearch.Enabled = jiraRibbon.btnAsc.Enabled = jiraRibbon.createNewIssueButton.Enabled =
                jiraRibbon.btnDesc.Enabled = true;

            jiraRibbon.cbProject.Text = null;

            jiraRibbon.btnCreateNew.Visible = jiraRibbon.btnCancelCreating.Visible = jiraRibbon.grLegend.Visible = false;
        }

        /// <summary>
        /// Column management covers the add, remove and two shift buttons plus every item of
        /// newIssueGroup; both issue-creation methods call this pair.
        /// </summary>
        public static void DisableColumnManagement(JIRARibbon jiraRibbon)
        {
            jiraRibbon.btnAddColumn.Enabled = jiraRibbon.btnRemoveColumn.Enabled = jiraRibbon.btnShiftLeft.Enabled = jiraRibbon.btnShiftRight.Enabled = false;

            foreach (RibbonControl item in jiraRibbon.newIssueGroup.Items)
            {
                item.Enabled = false;
            }
        }

        public static void EnableColumnManagement(JIRARibbon jiraRibbon)
        {
            jiraRibbon.btnAddColumn.Enabled = jiraRibbon.btnRemoveColumn.Enabled = jiraRibbon.btnShiftLeft.Enabled = jiraRibbon.btnShiftRight.Enabled = true;

            foreach (RibbonControl item in jiraRibbon.newIssueGroup.Items)
            {
                item.Enabled = true;
            }
        }

    }
}
