/*
 * Converts user fields between Jira JSON and the sheet's text in both directions. On read, cloud
 * shows the display name, corrected by account id, and server shows the user name. On write, the
 * cell text is turned into an accountId object on cloud or a name object on server, using a
 * per-field strategy from the injected factory. A user who cannot be matched becomes a
 * PreparedField error, or an empty placeholder when building arrays.
 */
using ExcelConnector.Api;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using Newtonsoft.Json;
using Ninject;
using System.Collections.Generic;

namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    public class UserFieldFactory : IFieldFactory
    {
        private readonly IMetaService metaService;
        private readonly IApiFacade apiFacade;
        private readonly IUserService userService;
        private readonly IUserFieldMetaData userFieldMetaData;
        private readonly IReporterFieldMetaData reporterFieldMetaData;
        private readonly IUserFieldUtilsStrategyFactory userFieldUtilsStrategyFactory;

        [Inject]
        public UserFieldFactory(IMetaService metaService, IApiFacade apiFacade, IUserService userService, IUserFieldMetaData userFieldMetaData, 
            IReporterFieldMetaData reporterFieldMetaData, IUserFieldUtilsStrategyFactory userFieldUtilsStrategyFactory)
        {
            this.metaService = metaService;
            this.apiFacade = apiFacade;
            this.userService = userService;
            this.userFieldMetaData = userFieldMetaData;
            this.reporterFieldMetaData = reporterFieldMetaData;
            this.userFieldUtilsStrategyFactory = userFieldUtilsStrategyFactory;
        }

        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            // The cloud branch goes through the account-id display-name correction. The server
            // branch uses the deserialized name directly.
            return ServerInfo.isCloudPlatform() ? new Field(GetViewableUserFieldName(field.Value)) 
                : new Field(JsonConvert.DeserializeObject<UserField>(field.Value.ToString()).ResolveViewable());
        }

        private string GetViewableUserFieldName(object jsonUserField)
        {
            UserField userField = JsonConvert.DeserializeObject<UserField>(jsonUserField.ToString());

            return GetViewableUserFieldBy(userField);
        }

        public string GetViewableUserFieldBy(UserField uf)
        {
            // Changes the passed UserField. A display name found for the account id replaces the
            // one from Jira, and null keeps Jira's.
            string displayNameCorrection = userFieldMetaData.GetDisplayNameByAccountId(uf.AccountId);
            uf.DisplayName = displayNameCorrection ?? uf.DisplayName;

            return uf.ResolveViewable();
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            string projectKey = metaService.GetProjectKeyByName(projectName);
            // An empty or null cell skips the user lookup and yields a PreparedField carrying only
            // the field key.
            if (!string.IsNullOrEmpty(field.Value))
            {
                return PrepareOutgoingForServerOrCloud(field, projectKey);
            }

            return new PreparedField(field.Key);
        }

        private PreparedField PrepareOutgoingForServerOrCloud(KeyValuePair<string, string> field, string projectKey)
        {
            object updateObject = PrepareOutgoingObject(field.Key, field.Value, projectKey);
            if (updateObject == null)
            {
                // The not-found message is formatted with the cell text the user typed.
                return new PreparedField(field.Key).SetError(string.Format(translate.FieldFactoryUserNotFound, field.Value));
            }

            return new PreparedField(field.Key, updateObject);
        }

        private object PrepareOutgoingObject(string fieldKey, string fieldValue, string projectKey)
        {
            return ServerInfo.isCloudPlatform() ? PrepareOutgoingUserFieldObjectForCloud(fieldKey, fieldValue, projectKey) 
                : PrepareOutgoingUserFieldObjectForServer(fieldKey, fieldValue, projectKey);
        }

        private object PrepareOutgoingUserFieldObjectForCloud(string fieldKey, string fieldValue, string projectKey)
        {
            var userfieldUtilsStrategy = userFieldUtilsStrategyFactory.GetUserFieldUtilsStrategy(fieldKey);
            //prepare accountID based on value of ID
            string accountId = userfieldUtilsStrategy.GetAccountIdForUser(fieldValue);
            //prepare accountID based on display name
            if (accountId == null)
            {
                UserField userField = userfieldUtilsStrategy.GetUserField(projectKey, fieldValue);
                accountId = userField?.AccountId;
            }
            // Yields an object with a single accountId property, or null when neither lookup
            // matched.
            return accountId == null ? null : new { accountId };
        }

        private object PrepareOutgoingUserFieldObjectForServer(string fieldKey, string fieldValue, string projectKey)
        {
            var userfieldUtilsStrategy = userFieldUtilsStrategyFactory.GetUserFieldUtilsStrategy(fieldKey);
            var userField = userfieldUtilsStrategy.GetUserField(projectKey, fieldValue);

            // Server requests identify the user by Name, and a missing user gives null.
            return userField == null ? null : new { name = userField.Name };
        }

        public object PrepareOutgoingObjectForArray(string fieldKey, string fieldValue, string projectKey)
        {
            var updateObj = PrepareOutgoingObject(fieldKey, fieldValue, projectKey);

            // Unmatched users become an object with an empty accountId or name instead of null.
            return updateObj ?? (ServerInfo.isCloudPlatform() ? new { accountId="" } : new { name="" });
        }
    }

}
