using Excel2JIRA.Ribbon.GroupEventHelpers;
using Microsoft.Office.Tools.Ribbon;

namespace Excel2JIRA.Ribbon
{
    /// <summary>
    /// The ribbon's event handlers: each hands the ribbon on to the group helper that does the work.
    /// </summary>
    class RibbonEventsHelper
    {
        /// <summary>
        /// On click event of the login button
        /// </summary>
        public void LoginButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            MainRibbonGroupEventHelper.Login(jiraRibbon);
        }

        /// <summary>
        /// On click event of the send changes button
        /// </summary>
        public void SendToJIRAButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            MainRibbonGroupEventHelper.SendToJIRA(jiraRibbon);
        }

        /// <summary>
        /// On click event of the refresh sheet button
        /// </summary>
        public void RefreshSheetButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            MainRibbonGroupEventHelper.RefreshSheet(jiraRibbon);
        }

        /// <summary>
        /// On click event of the refresh selected button
        /// </summary>
        public void RefreshSelectedButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            MainRibbonGroupEventHelper.RefreshSelected(jiraRibbon);
        }

        /// <summary>
        /// On click event of the new issue button
        /// </summary>
        public void CreateNewIssueButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            CreateIssueGroupEventHelper.CreateNewIssue(jiraRibbon);
        }

        /// <summary>
        /// On click event of the create button
        /// </summary>
        public void ConfirmCreateButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            CreateIssueGroupEventHelper.ConfirmCreate(jiraRibbon);
        }

        /// <summary>
        /// On click event of the cancel creating button
        /// </summary>
        public void CancelCreateButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            CreateIssueGroupEventHelper.CancelCreate(jiraRibbon);
        }

        /// <summary>
        /// On click event of the reload filters button
        /// </summary>
        public void RefreshFiltersButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            FiltersGroupEventHelper.RefreshFilters(jiraRibbon);
        }

        /// <summary>
        /// On click event of the filter results button
        /// </summary>
        public void GetFilterResultsButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            FiltersGroupEventHelper.GetFilterResults(jiraRibbon);
        }

        /// <summary>
        /// On click event of the append issues check box
        /// </summary>
        public void AppendIssuesCheckBoxClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            FiltersGroupEventHelper.AppendIssues(jiraRibbon);
        }

        /// <summary>
        /// On click event of the search button
        /// </summary>
        public void SearchButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.Search(jiraRibbon);
        }

        /// <summary>
        /// On click event of the sort ascending button
        /// </summary>
        public void SortAscButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.SortAsc(jiraRibbon);
        }

        /// <summary>
        /// On click event of the sort descending button
        /// </summary>
        public void SortDescButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.SortDesc(jiraRibbon);
        }

        /// <summary>
        /// On click event of the move column left button
        /// </summary>
        public void ShiftLeftButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.ShiftLeft(jiraRibbon);
        }

        /// <summary>
        /// On click event of the move column right button
        /// </summary>
        public void ShiftRightButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.ShiftRight(jiraRibbon);
        }

        /// <summary>
        /// On text changed event of the search box
        /// </summary>
        public void SearchTextChanged(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            SearchGroupEventHelper.SearchText(jiraRibbon);
        }

        /// <summary>
        /// On click event of the add columns button
        /// </summary>
        public void AddColumnsButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            OptionsGroupEventHelper.AddColumns(jiraRibbon);
        }

        /// <summary>
        /// On click event of the remove columns button
        /// </summary>
        public void RemoveColumnsButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            OptionsGroupEventHelper.RemoveColumns(jiraRibbon);
        }

        /// <summary>
        /// On click event of the licence button
        /// </summary>
        public void LicenseInfoButtonClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            OptionsGroupEventHelper.LicenseInfo(jiraRibbon);
        }

        /// <summary>
        /// On click event of the show sub-tasks check box
        /// </summary>
        public void ShowSubtasksCheckBoxClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            OptionsGroupEventHelper.ShowSubtasks(jiraRibbon);
        }

        /// <summary>
        /// On click event of the block work log check box
        /// </summary>
        public void BlockWorkLogCheckBoxClick(object sender, RibbonControlEventArgs e, JIRARibbon jiraRibbon)
        {
            OptionsGroupEventHelper.BlockWorkLog(jiraRibbon);
        }
    }
}
