/*
 * Creates issues through Jira's bulk create endpoint. The input is cut into batches of up to 100,
 * each batch is posted on its own task, and issues reported as created get their returned keys
 * written back. Results from all tasks go into one shared list under a lock, and the method
 * returns once every task has finished, leaving out issues in failed positions.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ExcelConnector.Models.TemporaryClasses;

namespace ExcelConnector.Services.Implementations
{
    public class BulkIssueCreationStrategy : IIssueCreationStrategy
    {
        public List<IssueToSend> CreateIssues(List<IssueToSend> createIssues, JiraRestClientWrapper jiraRestClientWrapper)
        {
            var taskList = new List<Task>();
            var resultCreatedIssues = new List<IssueToSend>();
            var bulkCreateIssuesBulk = SplitIssuesIntoBatches(createIssues);

            //Send request in parallel to create issues
            foreach (var createIssueBatch in bulkCreateIssuesBulk)
            {
                taskList.Add(Task.Factory.StartNew(() =>
                {
                    var result = jiraRestClientWrapper.RestClient.MakePostRequest("/rest/api/2/issue/bulk/", JsonConvert.SerializeObject(new BulkIssuesToSend(createIssueBatch)));

                    //Create a list of Issues from the response
                    var bulkIssues = JsonConvert.DeserializeAnonymousType(result, TemporaryBulkIssues.EMPTY);
                    // failedElementNumber is read as the position within this batch; a response
                    // without errors yields an empty set.
                    var bulkErrors = JsonConvert.DeserializeAnonymousType(result, new { errors = new[] { new { failedElementNumber = 0 } } });
                    var failedElements = bulkErrors.errors == null
                        ? new HashSet<int>()
                        : new HashSet<int>(bulkErrors.errors.Select(e => e.failedElementNumber));
                    // Pairs the remaining sheet issues with returned issues by order: with a batch
                    // of 3 and element 1 failed, sheet issues 0 and 2 pair with returned issues 0
                    // and 1.
                    var issuesWithDetails = createIssueBatch.Where((sheetIssue, index) => !failedElements.Contains(index)).Zip(bulkIssues.issues, (sheetIssue, createdIssue) => new
                    {
                        SheetIssue = sheetIssue,
                        CreatedIssue = createdIssue
                    });

                    //Refresh details and add to global list
                    lock (resultCreatedIssues)
                    {
                        foreach (var issueWithDetail in issuesWithDetails)
                        {
                            issueWithDetail.SheetIssue.key = issueWithDetail.CreatedIssue.Key;
                            resultCreatedIssues.Add(issueWithDetail.SheetIssue);
                        }
                    }
                }));
            }

            // Blocks until every batch request completes; an exception in any task surfaces here
            // as an AggregateException.
            Task.WaitAll(taskList.ToArray());
            return resultCreatedIssues;
        }

        /// <summary>
        /// Split issues into batches of 100.
        /// The JIRA bulk request restricts on a maximum of 100 issues per request. This method splits issues to smaller chunks.
        /// </summary>
        /// <param name="source">The collection to split</param>
        /// <returns>List of partitioned collections</returns>
        private List<List<IssueToSend>> SplitIssuesIntoBatches(List<IssueToSend> source)
        {
            return source
                .Select((x, i) => new
                {
                    Index = i,
                    Value = x
                })
                .GroupBy(x => x.Index / 100)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }
    }
}
