/*
 * Declares comparing the current and previous add-in versions with an add-on version.
 */
namespace ExcelConnector.Services.Interfaces
{
    public interface IVersionCompatibilityChecker
    {
        bool IsAddInCompatibleWithAddOn(string addInVersion, string addInPrevVersion, string addOnVersion);
    }
}
