/*
 * Declares queries against the Jira-side solution. License, license text, add-on version and
 * configuration take the shared JiraRestClientWrapper, while the two add-in version methods take
 * no client argument.
 */
using ExcelConnector.Models;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Models.License;

namespace ExcelConnector.Api.REST
{
    public interface IJiraSolutionRest
    {
        EcLicense GetLicense(JiraRestClientWrapper jiraRestClientWrapper);

        string GetLicenseInfo(JiraRestClientWrapper jiraRestClientWrapper);

        string GetAddOnVersion(JiraRestClientWrapper jiraRestClientWrapper);

        string GetAddInVersion();

        string GetAddInPrevVersion();

        Configuration GetExcelConnectorConfiguration(JiraRestClientWrapper jiraRestClientWrapper);
    }
}
