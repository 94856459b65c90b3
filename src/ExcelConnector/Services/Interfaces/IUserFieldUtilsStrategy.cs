/*
 * Strategy chosen per field type by IUserFieldUtilsStrategyFactory; it declares an account-id
 * lookup from a value and a UserField lookup from project key and value.
 */
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Services.Implementations;

namespace ExcelConnector.Services.Interfaces
{
    public interface IUserFieldUtilsStrategy
    {
        string GetAccountIdForUser(string fieldValue);

        UserField GetUserField(string projectKey, string fieldValue);
    }
}
