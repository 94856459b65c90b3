using System;
using System.Collections.Generic;
using Excel2JIRA.JiraSoapService;

namespace Excel2JIRA.REST.Models
{
    /// <summary>
    /// The "fields" object of an issue in /rest/api/2/issue, read by RemoteIssue.mapFields and
    /// written by RemoteIssue.prepareToCreate. Property names match the JSON keys.
    /// </summary>
    public class IssueFields
    {
        public String summary { get; set; }
        public String description { get; set; }
        public String environment { get; set; }
        public RemotePriority priority { get; set; }
        public Project project { get; set; }
        public RemoteUser reporter { get; set; }
        public RemoteUser assignee { get; set; }
        public RemoteStatus status { get; set; }
        public RemoteIssueType issuetype { get; set; }
        public DateTime? created { get; set; }
        public DateTime? duedate { get; set; }
        public DateTime? resolutiondate { get; set; }
        public RemoteComponent[] components { get; set; }
        public RemoteVersion[] versions { get; set; }
        public RemoteVersion[] fixVersions { get; set; }
        public List<Attachment> attachment { get; set; }
    }
}
