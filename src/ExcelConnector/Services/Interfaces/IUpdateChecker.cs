/*
 * Declares an update check and two notifications, one for a new version and one for end of life.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface IUpdateChecker
    {
        bool IsUpdateAvailable();

        void ShowNewVersionAvailableNotification();

        void ShowEndOfLifeNotification();
    }
}
