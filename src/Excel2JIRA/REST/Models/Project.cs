using System;

namespace Excel2JIRA.REST.Models
{
    /// <summary>
    /// A project as /rest/api/2/project/{key} returns it, and as the project field of an issue.
    /// Property names match the JSON keys.
    /// </summary>
    public class Project
    {
        public String id { get; set; }
        public String key { get; set; }
        public String name { get; set; }
        public String description { get; set; }
        public String url { get; set; }
        public ProjectLead lead { get; set; }
    }

    /// <summary>
    /// The project lead; only the name shown for the user is read.
    /// </summary>
    public class ProjectLead
    {
        public String displayName { get; set; }
    }
}
