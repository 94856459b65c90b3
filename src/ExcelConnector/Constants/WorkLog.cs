/*
 * Values passed as the type argument of IApiFacade.AddWorkLog.
 */
namespace ExcelConnector.Constants
{
    public enum WorkLog
    {
        NEW, LEAVE, MANUAL, AUTO
    }
}
