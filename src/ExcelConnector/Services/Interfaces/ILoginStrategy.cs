/*
 * Declares a login attempt for the sheet that reports success as a bool.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface ILoginStrategy
    {
        bool LoginToSheet();
    }
}
