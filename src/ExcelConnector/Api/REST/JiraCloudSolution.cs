/*
 * Cloud variant of the Jira solution. The license, the license text and the add-on version all
 * come from a GET on the same add-on descriptor path of the Jira REST API. Each reply is
 * deserialized with CloudLicense.UNKNOWN as the fallback when the body reads as null. Add-in
 * versions come from the injected version provider, and the configuration is a fixed default, so
 * no request is made for it.
 */
using ExcelConnector.Models.License;
using ExcelConnector.Models.Cloud;
using Ninject;
using System;
using System.Linq;
using System.Text;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Models;
using ExcelConnector.Models.Configuration;

namespace ExcelConnector.Api.REST
{
    internal class JiraCloudSolution : JiraSolution
    {
        private const string addOnKey = "pl.com.tt.jira.plugin.excel2jira";
        private IVersionProvider versionProvider;

        [Inject]
        public JiraCloudSolution(IVersionProvider versionProvider)
        {
            this.versionProvider = versionProvider;
        }

        public override EcLicense GetLicense(JiraRestClientWrapper jiraRestClientWrapper)
        {
            // Each of the three add-on methods sends its own request to the same path, so calling
            // them one after another costs three round trips.
            CloudLicense license = jiraRestClientWrapper
                .RequestAndDeserialize($"/rest/atlassian-connect/1/addons/{addOnKey}", CloudLicense.UNKNOWN);
            return license.AssembleEcLicense();
        }
        public override string GetLicenseInfo(JiraRestClientWrapper jiraRestClientWrapper)
        {
            CloudLicenseDetail detail = jiraRestClientWrapper
                .RequestAndDeserialize($"/rest/atlassian-connect/1/addons/{addOnKey}", CloudLicense.UNKNOWN)
                .License;
            return prepareLicenseInfo(detail);
        }

        public override string GetAddOnVersion(JiraRestClientWrapper jiraRestClientWrapper)
        {
            return jiraRestClientWrapper
                .RequestAndDeserialize($"/rest/atlassian-connect/1/addons/{addOnKey}", CloudLicense.UNKNOWN)
                .Version;
        }

        public override string GetAddInVersion()
        {
            return versionProvider.GetCloudVersion();
        }

        public override string GetAddInPrevVersion()
        {
            return versionProvider.GetCloudPrevVersion();
        }

        public override Configuration GetExcelConnectorConfiguration(JiraRestClientWrapper jiraRestClientWrapper)
        {
            //Not exist on cloud
            return Configuration.CLOUD_DEFAULT;
        }

        /// <summary>
        /// Produces two lines: the active state, then the type with a suffix for evaluation. For
        /// example, Active true, Type T and Evaluation false give "License is Active", a newline,
        /// "License Type: T" and a newline. AppendLine with an empty string still ends the second
        /// line.
        /// </summary>
        private string prepareLicenseInfo(CloudLicenseDetail cloudLicenseDetail) {
            StringBuilder licenseInfo = new StringBuilder();
            licenseInfo
                .Append("License is ")
                .AppendLine(cloudLicenseDetail.Active ? "Active" : "Inactive")
                .Append("License Type: ")
                .Append(cloudLicenseDetail.Type)
                .AppendLine(cloudLicenseDetail.Evaluation ? " - Evaluation" : string.Empty);

            return licenseInfo.ToString();
        }
    }
}
