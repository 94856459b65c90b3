using System.Collections.Generic;
using Excel2JIRA.JiraSoapService;

namespace Excel2JIRA.Beans
{
    /// <summary>
    /// The lookup lists of one project, filled by CachedDataProcessor.AddProjectCache. Each
    /// dictionary is keyed by the id of its entries.
    /// </summary>
    class CachedProject
    {
        public string projectKey;
        public string projectID;
        public string projectName;
        public Dictionary<string, RemoteIssueType> issueTypes;
        public Dictionary<string, RemotePriority> priorities;
        public Dictionary<string, RemoteResolution> resolutions;
        public Dictionary<string, RemoteStatus> statuses;
        public Dictionary<string, RemoteVersion> versions;
        public Dictionary<string, RemoteComponent> components;
        /// <summary>
        /// Full names of the project's users for the user drop-downs. AddProjectCache does not
        /// fill it, so it stays null.
        /// </summary>
        public List<string> fullNames;
    }
}
