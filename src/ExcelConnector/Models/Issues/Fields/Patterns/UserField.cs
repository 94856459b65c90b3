/*
 * A Jira user reference. Server identifies users by Name and Key, cloud by AccountId and
 * DisplayName. The viewable text follows the current platform.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class UserField
    {
        private string name;
        private string key;
        private string displayName;
        public string Name { get => name; set => name = value; }
        public string Key { get => key; set => key = value; }

        public string DisplayName { get => displayName; set => displayName = value; }

        public string AccountId { get; set; }

        public string ResolveViewable()
        {
            // Depends on the global ServerInfo set at login, so the same object shows differently
            // on cloud and server.
            return ServerInfo.isCloudPlatform() ? DisplayName : name;
        }

        public static UserField Clone(UserField userField)
        {
            // Copies the four fields one by one, so changing the clone's DisplayName, as
            // GetViewableUserFieldBy does, leaves the source unchanged.
            UserField clone = new UserField();

            clone.AccountId = userField.AccountId;
            clone.key = userField.key;
            clone.displayName = userField.DisplayName;
            clone.name = userField.name;

            return clone;
        }
    }
}
