/*
 * Declares access to Jira field metadata. It covers create metadata per project and issue type,
 * and edit metadata and transitions per issue key. It also covers project and issue-type lookups
 * by name or key, and the keys of special fields such as epic link, epic name, sprint and parent.
 * Other members check for the meta file, list projects from it, delete or save edit metadata, and
 * refresh entries from a list of fetched issues.
 */
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IMetaService
    {
        void CheckIfMetaFileExist();

        void FillCreateMetaDetailsForProject(HashSet<string> projectNames);

        Dictionary<string, MetaField> GetAllFields();

        Meta GetCreateMeta();

        Dictionary<string, MetaField> GetCreateMetaFields(string projectName, string issueTypeName);

        Dictionary<string, MetaField> GetEditMetaForIssue(string issueKey);

        string GetEpicLinkFieldKey();

        string GetEpicNameFieldKey();

        IssueType GetIssueTypeByName(string projectKey, string issueTypeName);

        List<IssueType> GetIssueTypesForProjectFromMetaFile(string projectKey);

        KeyValuePair<string, MetaField> GetParentField();

        string GetProjectKeyByName(string projectName);

        Project GetProjectMetaByName(string projectName);

        List<Project> GetProjects();

        List<string> GetProjectsNamesFromMetaFile();

        string GetSprintFieldKey();

        List<Transition> GetTransitionsForIssue(string issueKey);

        bool IsIssueKeyInEditMetaFile(string issueKey);

        void DeleteIssueFromEditMeta(string issueKey);

        void RefreshCreateMetaForIssues(List<Issue> issues);

        void UpdateEditMetaAndTransitions(List<Issue> issues);

        void UpdateMeta();

        List<string> GetIssueTypeNamesForProject(string projectKey);
        void SaveEditMetaToFile();
        List<string> GetProjectsKeysByNames(HashSet<string> projectsPresentOnSheet);
    }
}
