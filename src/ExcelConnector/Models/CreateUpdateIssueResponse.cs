/*
 * Collects the issues that were created and those that were updated; both lists start empty.
 */
using System.Collections.Generic;
using ExcelConnector.Models.Issues;

namespace ExcelConnector.Models
{
    public class CreateUpdateIssueResponse
    {
       public List<IssueToSend> createdIssues = new List<IssueToSend>();
       public List<IssueToSend> updatedIssues = new List<IssueToSend>();
    }
}
