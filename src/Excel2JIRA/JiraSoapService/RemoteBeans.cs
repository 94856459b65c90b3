using System;
using Newtonsoft.Json;

namespace Excel2JIRA.JiraSoapService
{
    /// <summary>
    /// Base of the beans that stand for a user or a group in a permission mapping.
    /// </summary>
    public abstract class RemoteEntity
    {
    }

    /// <summary>
    /// A user as /rest/api/2/user returns it, and the reporter or assignee of an issue.
    /// </summary>
    public class RemoteUser : RemoteEntity
    {
        public string name { get; set; }

        /// <summary>
        /// The REST API calls the user's full name "displayName".
        /// </summary>
        [JsonProperty("displayName")]
        public string fullname { get; set; }
    }

    /// <summary>
    /// A comment to add to an issue; RestMethods.addComment sends its members.
    /// </summary>
    public class RemoteComment
    {
        public string author { get; set; }
        public string body { get; set; }
        public DateTime? created { get; set; }
        public string groupLevel { get; set; }
        public string id { get; set; }
        public string roleLevel { get; set; }
        public string updateAuthor { get; set; }
        public DateTime? updated { get; set; }
    }
}
