/*
 * Converts date and datetime fields. Incoming text is parsed, converted from UTC into the
 * logged-in user's time zone, and shown in DATE_TIME_FORMAT; text that does not parse gives an
 * empty Field. Outgoing cell text is parsed with the current culture. Fields whose schema type is
 * date send a DateTime value, and other types send a timestamp string whose offset has its colon
 * removed.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System;
    using System.Collections.Generic;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Services.Interfaces;
    using ExcelConnector.Translations;
    using Newtonsoft.Json;
    using Ninject;
    using TimeZoneConverter;

    public class DateTimeFactory : IFieldFactory
    {
        private const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        private readonly ILoggedInUserService loggedInUserService;

        [Inject]
        public DateTimeFactory(ILoggedInUserService loggedInUserService)
        {
            this.loggedInUserService = loggedInUserService;
        }

        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            DateTime dateObject;
            if (DateTime.TryParse(field.Value.ToString(), out dateObject))
            {
                // The user's zone is an IANA id, converted to a Windows id before TimeZoneInfo is
                // built; it is fetched again on every call.
                string windowsTimeZoneId = TZConvert.IanaToWindows(loggedInUserService.GetLoggedInUserTimeZone());
                TimeZoneInfo outputTimeZone = TZConvert.GetTimeZoneInfo(windowsTimeZoneId);
                DateTime convertedTimeZoneDate = TimeZoneInfo.ConvertTimeFromUtc(dateObject, outputTimeZone);
                string formattedDate = convertedTimeZoneDate.ToString(DATE_TIME_FORMAT);
                return new Field(formattedDate);
            }
            else
            {
                return new Field();
            }
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            // An empty cell gives a PreparedField carrying only the key. Text that does not parse
            // as a date gives the not-a-date error.
            if (!string.IsNullOrEmpty(field.Value) && field.Value.Length > 0)
            {
                DateTime correctDate;
                if (DateTime.TryParse(field.Value, out correctDate))
                {
                    // Date-typed fields send the parsed DateTime object rather than a formatted
                    // string.
                    if (meta.Schema.Type.Equals("date"))
                        return new PreparedField(field.Key, Convert.ToDateTime(field.Value));
                    var minimalizedDate = correctDate.ToString("yyyy-MM-ddTHH:mm:ss.fffzzzz");
                    // The last colon in the string is the one in the offset, so an offset of
                    // +02:00 is sent as +0200.
                    minimalizedDate = minimalizedDate.Substring(0, minimalizedDate.LastIndexOf(':')) + minimalizedDate.Substring(minimalizedDate.LastIndexOf(':') + 1);
                    return new PreparedField(field.Key, minimalizedDate);
                }
                else return new PreparedField(field.Key).SetError(translate.FieldFactoryNotDate);
            }
            else return new PreparedField(field.Key);
        }
    }
}
