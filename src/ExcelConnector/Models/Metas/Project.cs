/*
 * Holds a project's key, name and issue types. It answers lookups by issue type name and reports
 * whether a type has any field metadata.
 */
using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Models.Metas
{
    public class Project
    {
        private string key;
        private string name;
        private List<IssueType> issueTypes;

        public string Key { get { return key; } set { key = value; } }
        public string Name { get { return name; } set { name = value; } }
        public List<IssueType> IssueTypes { get { return issueTypes; } set { issueTypes = value; } }

        /// <summary>
        /// The names keep issue type order; a null issueTypes list throws here.
        /// </summary>
        public List<string> GetIssueTypesName()
        {
            List<string> issueTypesNames = new List<string>();
            foreach(IssueType issueType in issueTypes)
            {
                issueTypesNames.Add(issueType.Name);
            }
            return issueTypesNames;
        }

        /// <summary>
        /// Returns the first type whose name is equal, or null when there is none.
        /// </summary>
        internal IssueType GetIssueTypeByName(string issueTypeName)
        {
            IssueType returnedIssueType = null;
            foreach(IssueType issueType in issueTypes)
            {
                if(issueType.Name == issueTypeName)
                {
                    returnedIssueType = issueType;
                    break;
                }
            }
            return returnedIssueType;
        }

        public bool ContainsFieldsForIssueType(string issueTypeName)
        {
            if (issueTypes == null)
            {
                return false;
            }
            
            // A missing type falls back to an empty IssueType, whose null Fields make the result
            // false. The result is true only for a found type with at least one field.
            IssueType foundIssueType = issueTypes.FirstOrDefault(issueType => issueType.Name.Equals(issueTypeName)) ?? new IssueType();
            return foundIssueType.Fields != null && foundIssueType.Fields.Any();
        }
    }
}
