/*
 * Property bags with public getters and setters. One pairs an issue key with string-array data,
 * another pairs it with single string values, and four nest projects, their issue types and each
 * type's fields keyed by string with a name.
 */
using System;
using System.Collections.Generic;

namespace Excel2JIRA.REST.Models
{
    public class DropDownData
    {
        public String issueKey { get; set; }
        public Dictionary<String, String[]> data { get; set; }
    }

    /// <summary>
    /// Cell values per column name for one issue, as getActualData returns them.
    /// </summary>
    public class ActualDataForIssues
    {
        public String issueKey { get; set; }
        public Dictionary<String, String> data { get; set; }
    }

    public class DataForFieldsForIssueCreateMeta
    {
        public List<ProjectForIssueCreateMeta> projects { get; set; }
    }

    public class ProjectForIssueCreateMeta
    {
        public List<IssueTypeForCreateMeta> issueTypes { get; set; }
    }

    public class IssueTypeForCreateMeta
    {
        public Dictionary<String, FieldForCreateMeta> fields { get; set; }
    }

    public class FieldForCreateMeta
    {
        public string name { get; set; }
    }
}
