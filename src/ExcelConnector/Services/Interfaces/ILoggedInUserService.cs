/*
 * Declares reloading the logged-in user's data and reading that user's time zone.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface ILoggedInUserService
    {
        void RefreshLoggedInUserData();

        string GetLoggedInUserTimeZone();
    }
}
