/*
 * Declares changing one outgoing issue's type through the REST client, with no return value.
 */
using ExcelConnector.Api.REST;
using ExcelConnector.Models.Issues;

namespace ExcelConnector.Services.Interfaces
{
    public interface IIssueTypeConversionStrategy
    {
        void ConvertIssueType(JiraRestClientWrapper jiraRestClientWrapper, IssueToSend issue);
    }
}
