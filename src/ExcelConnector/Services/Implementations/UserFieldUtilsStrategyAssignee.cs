using System.Linq;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
    internal class UserFieldUtilsStrategyAssignee : IUserFieldUtilsStrategy
    {
        private readonly IUserService userService;
        private readonly IUserFieldMetaData userFieldMetaData;

        [Inject]
        public UserFieldUtilsStrategyAssignee(IUserService userService, IUserFieldMetaData userFieldMetaData)
        {
            this.userService = userService;
            this.userFieldMetaData = userFieldMetaData;
        }

        public string GetAccountIdForUser(string fieldValue)
        {
            return userFieldMetaData.GetAccountIdByDisplayName(fieldValue);
        }

        /// <summary>
        /// Searches for a user object by given field value of type DisplayName (Cloud) or Name (OnPremise)
        /// </summary>
        /// <param name="projectKey">project key used to filter results</param>
        /// <param name="fieldValue">value of the searched field</param>
        /// <returns>user object</returns>
        public UserField GetUserField(string projectKey, string fieldValue)
        {
            UserField userField = ServerInfo.isCloudPlatform() ? GetUserForFieldFromCloud(projectKey, fieldValue) : GetUserForFieldFromServer(projectKey, fieldValue);
            return userField;
        }
        
        /// <summary>
        /// Find user from the assignable users of the project by DisplayName.
        /// Search is case sensitive.
        /// </summary>
        /// <param name="projectKey">project key used to filter results</param>
        /// <param name="fieldValue">search criterion field</param>
        private UserField GetUserForFieldFromCloud(string projectKey, string fieldValue)
        {
            // The indexer throws KeyNotFoundException for an unloaded project; Find returns null
            // when no display name matches exactly.
            var result = userService.AssignableUsersPerProject[projectKey].Find((UserField user) => user.DisplayName.Equals(fieldValue));
            return result;
        }

        private UserField GetUserForFieldFromServer(string projectKey, string fieldValue)
        {
            // The server variant matches on Name instead of DisplayName, also exact and case
            // sensitive.
            var result =  userService.AssignableUsersPerProject[projectKey].Find((UserField user) => user.Name.Equals(fieldValue));
            return result;
        }
    }
}
