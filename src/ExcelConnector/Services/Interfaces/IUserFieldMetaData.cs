/*
 * Declares display-name and account-id lookups in both directions, starting from an id, a
 * UserField or a User. RecreateData and CreateDataFromTemporaryIssues rebuild the data, and
 * CreateAbsoluteAdress takes a project name.
 */
using ExcelConnector.Models;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.TemporaryClasses;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IUserFieldMetaData
    {
        void RecreateData();

        string CreateAbsoluteAdress(string projectName);

        string GetDisplayNameByAccountId(string accountId);

        string GetDisplayNameByUserField(UserField userField);

        string GetAccountIdByDisplayName(string sheetDisplayName);

        void CreateDataFromTemporaryIssues(List<TemporaryIssue> issues);

        string GetDisplayNameByUser(User loggedInUser);
    }
}
