/*
 * Declares picking the IUserFieldUtilsStrategy for a field type string.
 */
using ExcelConnector.Services.Implementations;

namespace ExcelConnector.Services.Interfaces
{
    public interface IUserFieldUtilsStrategyFactory
    {
        IUserFieldUtilsStrategy GetUserFieldUtilsStrategy(string fieldType);
    }
}
