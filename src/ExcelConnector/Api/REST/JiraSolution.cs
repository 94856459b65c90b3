/*
 * Abstract base for deployment-specific implementations of IJiraSolutionRest. The add-in version
 * strings need no client, while the add-on version, configuration and licence queries take the
 * JiraRestClientWrapper to send their requests through.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using ExcelConnector.Models.Configuration;
using ExcelConnector.Models.License;
using log4net;
using Newtonsoft.Json.Linq;

namespace ExcelConnector.Api.REST
{
    internal abstract class JiraSolution : IJiraSolutionRest
    {
        public abstract string GetAddInVersion();
        public abstract string GetAddInPrevVersion();
        public abstract string GetAddOnVersion(JiraRestClientWrapper jiraRestClientWrapper);
        public abstract Configuration GetExcelConnectorConfiguration(JiraRestClientWrapper jiraRestClientWrapper);
        public abstract EcLicense GetLicense(JiraRestClientWrapper jiraRestClientWrapper);
        public abstract string GetLicenseInfo(JiraRestClientWrapper jiraRestClientWrapper);
    }
}
