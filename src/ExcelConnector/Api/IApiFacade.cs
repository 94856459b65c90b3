/*
 * Declares the single entry point through which the add-in works with Jira. It covers reading and
 * writing issues, comments, work logs and transitions, and loading create metadata, fields,
 * projects, boards, sprints, filters and users. It also covers checking permissions and logging
 * in. Callers depend on this contract rather than on a concrete client, so the implementation can
 * be replaced. Most members take issue keys, project keys, board ids or JQL as plain strings, and
 * Login takes a server URL and credentials and reports success as a Boolean.
 */
using ExcelConnector.Constants;
using ExcelConnector.Models;
using ExcelConnector.Models.Board;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Permissions;
using ExcelConnector.Models.Worklog;
using System;
using System.Collections.Generic;

namespace ExcelConnector.Api
{
    public interface IApiFacade
    {
        Comment AddComment(string issueKey, string commentBody);

        String AddWorkLog(string issueKey, string data, string adjustEstimateTime, WorkLog type);

        CreateUpdateIssueResponse CreateOrUpdate(IssueToSend[] issues);

        void Delete(String issueKey);

        void DoTransition(string issueKey, string transitionId, Dictionary<string, object> dataToSend);

        List<Board> GetAllBoards();

        UserField GetAssignableUser(string projectKey, string username);

        List<string> GetAssignableUsers(string projectKey);

        List<UserField> GetAssignableUsersFields(string projectKey);

        List<Comment> GetComments(string issueKey);

        int GetCountOfIssuesInFilter(string jql);

        Models.Metas.Meta GetCreateMetaForProjects(System.Collections.Generic.List<string> projectKeys);

        Models.Metas.Meta GetCreateMetaFromJira();

        string GetEpicKey(string epicName, string epicNameFieldKey, string project);

        string GetEpicName(string epicKey, string epicNameFieldKey);

        Dictionary<string, Models.Metas.MetaField> GetFields();

        UserPermissions GetIssuePermissions(string issueKey);

        UserPermissions GetProjectPermissions(string projectKey);

        /// <summary>
        /// Issue keys arrive split into two lists; the refresh flag is false when a caller omits
        /// it.
        /// </summary>
        List<Issue> GetIssues(List<string> recognizedIssues, List<string> unrecognizedIssues, bool refreshAssignableUsersPerProject = false);

        List<Issue> GetIssuesFromJql(string jql);

        List<Models.Metas.Project> GetJiraProjects();

        string GetLoggedInUserFullName();

        string GetLoggedInUserName();

        User GetLoggedInUser();

        List<FieldWithName> GetProjectsForBoard(string boardId);

        List<UserField> GetReporters();

        int GetReportersCount();

        List<BoardSprint> GetSprintsForBoard(string boardId);

        Transition GetTransition(string issueKey, string transitionName);

        List<Models.Filter> GetUserFavouriteFilters();

        FilterList GetAllFiltersSharedWithUser();

        /// <summary>
        /// The caller chooses T and supplies a defaultValue of that same type along with the
        /// request path.
        /// </summary>
        T RequestData<T>(string requestPath, T defaultValue);

        UserField GetUserFromProject(string projectKey, string username);

        IssueWorklogs GetWorkLog(string issueKey);

        String LicenseAbout();

        Boolean Login(string url, string username, string password);

        UserInformation GetLoggedInUserInformation();

        string GetAddInVersion();
        List<Issue> GetIssueSearchResultsFromJqlAndUpdate(string jql);
    }
}
