/*
 * Declares recalculating work-log time fields in a field-value map and converting a sheet time
 * value to seconds.
 */
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface ILogWorkService
    {
        Dictionary<string, string> RecalculateTimeFromAllLogWorkFields(Dictionary<string, string> fieldValues);

        int ConvertTimeFromSheetToSeconds(int timeToConvert);
    }
}
