/*
 * Declares building reporter data, CreateAbsoluteAdress, and an account-id lookup by display name.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface IReporterFieldMetaData
    {
        void CreateReportersData();

        string CreateAbsoluteAdress();

        string GetAccountIdByDisplayName(string fieldValue);
    }
}
