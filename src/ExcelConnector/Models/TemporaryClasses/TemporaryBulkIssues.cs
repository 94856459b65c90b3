/*
 * Wraps a list of temporary issues, with a shared instance holding an empty list.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.TemporaryClasses
{
    public class TemporaryBulkIssues
    {
        public static TemporaryBulkIssues EMPTY = new TemporaryBulkIssues() { issues = new List<TemporaryIssue>() };

        public List<TemporaryIssue> issues;
    }
}
