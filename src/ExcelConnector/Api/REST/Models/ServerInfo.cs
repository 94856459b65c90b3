/*
 * Holds the connected Jira server's base URL, version and deployment type. CURRENT starts as the
 * blank UNKNOWN instance, and isCloudPlatform matches DeploymentType "Cloud" exactly and
 * case-sensitively.
 */
namespace ExcelConnector.Api.REST.Models
{
    public class ServerInfo
    {
        public static ServerInfo UNKNOWN = new ServerInfo { BaseUrl = "", Version = "", DeploymentType = "" };

        public static ServerInfo CURRENT = UNKNOWN;

        public string BaseUrl { get; set; }

        public string Version { get; set; }

        public string DeploymentType { get; set; }

        public static bool isCloudPlatform()
        {
            return "Cloud".Equals(CURRENT.DeploymentType);
        }
    }
}
