/*
 * Declares creating a batch of issues through the shared REST client, returning a list of
 * IssueToSend.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Models.Issues;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IIssueCreationStrategy
    {
        List<IssueToSend> CreateIssues(List<IssueToSend> createIssues, JiraRestClientWrapper jiraRestClientWrapper);
    }
}
