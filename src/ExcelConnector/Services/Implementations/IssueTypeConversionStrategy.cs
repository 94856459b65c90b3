using ExcelConnector.Api.REST;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;

namespace ExcelConnector.Services.Implementations
{
    /// <summary>
    /// A parent id decides the direction: an issue with a parent becomes a sub-task, one without
    /// becomes a standalone issue.
    /// </summary>
    public class IssueTypeConversionStrategy : IIssueTypeConversionStrategy
    {
        public void ConvertIssueType(JiraRestClientWrapper jiraRestClientWrapper, IssueToSend issue)
        {
            if (issue.GetParentId() != null)
            {
                ConvertToSubTask(jiraRestClientWrapper, issue);
            }
            else
            {
                ConvertFromSubTask(jiraRestClientWrapper, issue);
            }
        }

        private void ConvertToSubTask(JiraRestClientWrapper jiraRestClientWrapper, IssueToSend issue)
        {
            string endpointUrl = "/rest/excelConnector/1.0/" + $"conversion/toSubTask?issueKey={issue.key}&targetIssueType={issue.GetIssueTypeId()}&parentKey={issue.GetParentId()}";
            // The call is synchronous and its answer is not read, so any error is not seen here;
            // the response is closed to free its connection for the update that follows.
            jiraRestClientWrapper.RestClient.MakeGetRequestAsync(endpointUrl, timeout:180000, authorized:true).Close();
        }

        private void ConvertFromSubTask(JiraRestClientWrapper jiraRestClientWrapper, IssueToSend issue)
        {
            // No parent key is sent, because the issue is leaving its parent.
            string endpointUrl = "/rest/excelConnector/1.0/" + $"conversion/fromSubTask?issueKey={issue.key}&targetIssueType={issue.GetIssueTypeId()}";
            jiraRestClientWrapper.RestClient.MakeGetRequestAsync(endpointUrl, timeout: 180000, authorized:true).Close();
        }

    }
}
