using System.Collections.Generic;

namespace ExcelConnector.Models.Worklog
{
    /// <summary>
    /// The work logged on one issue.
    /// </summary>
    public class IssueWorklogs
    {
        /// <summary>
        /// A shared empty instance; its Worklogs list is empty rather than null.
        /// </summary>
        public static IssueWorklogs EMPTY = new IssueWorklogs() { worklogs = new List<Worklog>() };

        private List<Worklog> worklogs;

        public List<Worklog> Worklogs { get { return worklogs; } set { worklogs = value; } }
    }
}
