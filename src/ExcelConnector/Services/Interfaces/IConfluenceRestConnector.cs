/*
 * Declares a lookup of the latest available add-in version.
 */
using ExcelConnector.Models.AddInVersion;

namespace ExcelConnector.Services.Interfaces
{
    public interface IConfluenceRestConnector
    {
        ConfluenceContentExcelConnectorMsi GetAddInLatestAvailableVersion();
    }
}
