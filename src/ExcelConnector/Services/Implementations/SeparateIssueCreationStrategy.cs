/*
 * Creates issues one at a time, with one POST each, and writes each server-assigned key back onto
 * the same object. The returned list holds those objects in input order. An exception from any
 * request ends the loop, and the issues already created are not returned.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.TemporaryClasses;
using ExcelConnector.Services.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ExcelConnector.Services.Implementations
{
    public class SeparateIssueCreationStrategy : IIssueCreationStrategy
    {
        public List<IssueToSend> CreateIssues(List<IssueToSend> createIssues, JiraRestClientWrapper jiraRestClientWrapper)
        {
            List<IssueToSend> createdIssues = new List<IssueToSend>();
            foreach (IssueToSend issue in createIssues)
            {
                // Cleared so that a key carried over from elsewhere is not sent with the new
                // issue.
                issue.key = null;
                string response = jiraRestClientWrapper.RestClient.MakePostRequest("/rest/api/2/issue/", JsonConvert.SerializeObject(issue));
                var createdIssue = JsonConvert.DeserializeAnonymousType(response, TemporaryIssue.EMPTY);
                issue.key = createdIssue.Key;
                createdIssues.Add(issue);
            }
            return createdIssues;
        }
    }
}
