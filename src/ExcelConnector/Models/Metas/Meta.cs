/*
 * Holds the project metadata list and looks up an issue type, or the list of issue type names, for
 * a project key. Both lookups use the first project whose key is equal.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.Metas
{
    public class Meta
    {
        public static Meta EMPTY = new Meta() { projects = new List<Project>() };

        private List<Project> projects;

        public List<Project> Projects { get { return projects; } set { projects = value; } }

        public Meta()
        {
            projects = new List<Project>();
        }

        /// <summary>
        /// The key comparison is ordinal; the result is null when no project has the key or when
        /// that project lacks the issue type.
        /// </summary>
        internal IssueType GetIssueTypeByName(string projectKey, string issueTypeName)
        {
            IssueType returnedIssueType = null;
            foreach (Project project in Projects)
            {
                if (project.Key == projectKey)
                {
                    returnedIssueType = project.GetIssueTypeByName(issueTypeName);
                    break;
                }
            }
            return returnedIssueType;
        }

        /// <summary>
        /// Returns null, not an empty list, when no project has the key.
        /// </summary>
        internal List<string> GetIssueTypeNames(string projectKey)
        {
            List<string> issueTypeNames = null;
            foreach (Project project in Projects)
            {
                if (project.Key == projectKey)
                {
                    issueTypeNames = project.GetIssueTypesName();
                    break;
                }
            }
            return issueTypeNames;
        }
    }
}
