/*
 * Declares moving issues between Jira and the sheet. This covers reading rows into IssueToSend
 * arrays, fetching issues by key, and inserting or refreshing them on the sheet. It also covers
 * reading and writing single column values by issue key or selected row, and marking empty
 * required fields.
 */
using ExcelConnector.Models.Issues;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IIssueUtilsService
    {
        void ClearIssuesFromSheet();

        string GetColumValueFromIssue(string issueKey, string fieldName);

        List<string> GetSubtasksFromSheet(string parentKey);

        string GetColumValueFromSelectedRow(string fieldName);

        int[] GetIssueRowsToSend();

        /// <summary>
        /// refreshSheet is false when a caller omits it.
        /// </summary>
        List<Issue> GetIssuesFromJira(List<string> issueKeys, bool refreshSheet = false);

        IssueToSend[] GetIssuesFromSheet(int[] rows);

        IssueToSend[] GetIssueToSend();

        IssueToSend[] GetIssueToSend(string issueKey);

        string GetSelectedIssueKey();

        List<string> GetSelectedIssueKeys();

        string GetSelectedIssueSummary();

        void InsertIssuesToSheet(List<Issue> issues);

        /// <summary>
        /// rowNumber is -1 when omitted, which lies outside Excel's 1-based row numbering.
        /// </summary>
        void InsertIssueToSheet(Issue issue, int rowNumber = -1);

        void InsertNewIssuesToSheet(List<IssueToSend> createdIssues);

        bool IsSelectedIssueChanged(string issueKey);

        bool IsSelectedRangeChanged();

        void MarkEmptyRequiredField();

        void MarkEmptyRequiredFieldForSelectedIssue();

        void RefreshIssuesOnSheet(List<string> issueKeys);

        void RefreshSelectedIssues();

        void RefreshSelectedIssues(List<string> issueKeys);

        void SetColumnValueForIssue(string issueKey, string data, string fieldName);

        void SetColumnValueForSelectedRow(string data, string fieldName);

        void ParseJiraResponse(List<Issue> issues);

        List<string> GetAllIssueKeysFromSheet();
    }
}
