/*
 * Server variant of the Jira solution, backed by the add-on's own REST endpoints. The license is
 * deserialized into ServerLicense with UNKNOWN as the fallback. License details and the add-on
 * version are returned as the raw reply text of a GET. Add-in versions come from the injected
 * version provider.
 */
using ExcelConnector.Models.License;
using Newtonsoft.Json;
using ExcelConnector.Models;
using Ninject;
using System;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Models.Configuration;

namespace ExcelConnector.Api.REST
{
    internal class JiraServerSolution : JiraSolution
    {
        private IVersionProvider versionProvider;

        [Inject]
        public JiraServerSolution(IVersionProvider versionProvider)
        {
            this.versionProvider = versionProvider;
        }

        public override EcLicense GetLicense(JiraRestClientWrapper jiraRestClientWrapper)
        {
            ServerLicense license = jiraRestClientWrapper
                .RequestAndDeserialize("/rest/excelConnector/1.0/license/isLicenseValid", ServerLicense.UNKNOWN);

            return license.AssembleEcLicense();
        }

        public override string GetLicenseInfo(JiraRestClientWrapper jiraRestClientWrapper)
        {
            // MakeRequest accepts only HTTP 200 and throws ApplicationException for any other
            // status. When a WebException reaches it, it returns the status name, such as
            // "NotFound", rather than the body, so that text can be returned here.
            return jiraRestClientWrapper.RestClient.MakeRequest("/rest/excelConnector/1.0/license/licenseDetails");
        }

        public override string GetAddOnVersion(JiraRestClientWrapper jiraRestClientWrapper)
        {
            return jiraRestClientWrapper.RestClient.MakeRequest("/rest/excelConnector/1.0/license/pluginVersion");
        }
    
        public override string GetAddInVersion()
        {
            return versionProvider.GetServerVersion();
        }

        public override string GetAddInPrevVersion()
        {
            return versionProvider.GetServerVersion();
        }

        public override Configuration GetExcelConnectorConfiguration(JiraRestClientWrapper jiraRestClientWrapper)
        {
            String serverResponse = jiraRestClientWrapper.RestClient.MakeRequest("/rest/excelConnector/1.0/configuration");
            // DeserializeAnonymousType uses Configuration.EMPTY only as a type template; the
            // result is a new object, and an empty body, which gives null, falls back to EMPTY.
            return JsonConvert.DeserializeAnonymousType(serverResponse, Configuration.EMPTY) ?? Configuration.EMPTY;
        }
    }
}
