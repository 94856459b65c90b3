/*
 * Converts the two estimate fields of a field-value map from minutes to seconds, returning a
 * changed copy and leaving the caller's dictionary untouched.
 */
using System.Collections.Generic;
using ExcelConnector.Services.Interfaces;

namespace ExcelConnector.Services.Implementations
{
    public class LogWorkService : ILogWorkService
    {
        /// <summary>
        /// Converts the time estimate fields given in minutes in the sheet to seconds.
        /// </summary>
        public Dictionary<string, string> RecalculateTimeFromAllLogWorkFields(Dictionary<string, string> fieldValues)
        {
            var valuesCopy = new Dictionary<string, string>(fieldValues);

            // Both keys must be present or the indexer throws; a value that is not an integer,
            // such as "1h", stays as it is. Example: "90" becomes "5400".
            if(int.TryParse(valuesCopy["timeestimate"], out var timeEstimate))
            {
                valuesCopy["timeestimate"] = ConvertTimeFromSheetToSeconds(timeEstimate).ToString();
            }

            if(int.TryParse(valuesCopy["timeoriginalestimate"], out var timeOriginalEstimate))
            {
                valuesCopy["timeoriginalestimate"] = ConvertTimeFromSheetToSeconds(timeOriginalEstimate).ToString();
            }

            return valuesCopy;
        }

        public int ConvertTimeFromSheetToSeconds(int timeToConvert)
        {
            return  timeToConvert * 60;
        }
    }
}
