/*
 * Resolves values of the reporter field. Account ids come from the reporter field metadata by
 * display name. User objects are picked from the user service's reporter list, matched on display
 * name for Cloud and on user name for Server.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Models.Issues.Fields.Patterns;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
   internal class UserFieldUtilsStrategyReporter : IUserFieldUtilsStrategy
   {
      private readonly IUserService userService;
      private readonly IReporterFieldMetaData reporterFieldMetaData;

      [Inject]
      public UserFieldUtilsStrategyReporter(IUserService userService, IReporterFieldMetaData reporterFieldMetaData)
      {
         this.userService = userService;
         this.reporterFieldMetaData = reporterFieldMetaData;
      }

      public string GetAccountIdForUser(string fieldValue)
      {
         return reporterFieldMetaData.GetAccountIdByDisplayName(fieldValue);
      }

      public UserField GetUserField(string projectKey, string fieldValue)
      {
         // Cloud and Server identify a reporter by different properties, so the platform check
         // picks which property the field value is compared to. Both comparisons are
         // case-sensitive ordinal string equality.
         return ServerInfo.isCloudPlatform()
               ? GetUserForFieldFromCloud(projectKey, fieldValue)
               : GetUserForFieldFromServer(projectKey, fieldValue);
      }

      private UserField GetUserForFieldFromServer(string projectKey, string fieldValue)
      {
         return userService.Reporters.Find(user => user.Name.Equals(fieldValue));

      }

      private UserField GetUserForFieldFromCloud(string projectKey, string fieldValue)
      {
         return userService.Reporters.Find(user => user.DisplayName.Equals(fieldValue));
      }
   }

}
