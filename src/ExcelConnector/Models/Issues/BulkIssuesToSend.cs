using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Models.Issues
{
    /// <summary>
    /// Body of a bulk create: {"issueUpdates": [{"fields": {...}}, ...]}, in the order of the
    /// issues given.
    /// </summary>
    public class BulkIssuesToSend
    {
        public List<object> issueUpdates;

        public BulkIssuesToSend(List<IssueToSend> issues)
        {
            issueUpdates = issues.Select(issue => (object)new { issue.fields }).ToList();
        }
    }
}
