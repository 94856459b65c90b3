/*
 * Queries a fixed Confluence page for its attached installers, with attachment history. The page
 * has a fixed space key and content id and sits under the "/wiki" prefix on the configured
 * Confluence base URL. The answer serves as the latest available add-in version.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models.AddInVersion;
using ExcelConnector.Services.Interfaces;

namespace ExcelConnector.Api.REST
{
    public class ConfluenceRestConnector : IConfluenceRestConnector
    {
        public const string resourcePreffix = "/wiki";
        private const string spaceKey = "ECSD";
        private const string contentId = "173768712";

        private JiraRestClientWrapper jiraRestClientWrapper;

        public ConfluenceRestConnector()
        {
            // Null is passed as the credentials, so these requests carry no Jira login.
            RestClient rc = new RestClient(Properties.Settings.Default.ConfluenceBaseUrl, null);

            jiraRestClientWrapper = new JiraRestClientWrapper(rc);
        }

        public ConfluenceContentExcelConnectorMsi GetAddInLatestAvailableVersion()
        {
            // limit=1 caps the result, and ConfluenceContentExcelConnectorMsi.UNKNOWN is passed as
            // the fallback value.
            return jiraRestClientWrapper.RequestAndDeserialize<ConfluenceContentExcelConnectorMsi>(resourcePreffix + "/rest/api/content" + "?spaceKey=" + spaceKey + "&id=" + contentId + "&expand=children.attachment.history&limit=1",
                ConfluenceContentExcelConnectorMsi.UNKNOWN, HttpVerb.GET, "");
        }
    }
}
