/*
 * Formats a time-tracking value given in seconds for a cell. Depending on a setting, it shows
 * weeks, days, hours and minutes, or the raw number.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;
using System;
using System.Dynamic;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class TimeTrackingField
    {
        private string timeSpent = "";

        public string TimeSpent { get => timeSpent; set => timeSpent = value; }

        public TimeTrackingField(string value)
        {
            // With the setting off, "0" shows as empty and any other text is kept as given. With
            // it on, the value must parse as an integer.
            if (Properties.Settings.Default.UserFriendlyTimeFormat)
            {
                MapToHumanRedable(value);
            }
            else
            {
                if (value.Equals("0"))
                {
                    timeSpent = "";
                }
                else
                {
                    timeSpent = value;
                }
            }
        }

        /// <summary>
        /// Always converts, whatever the setting.
        /// </summary>
        public TimeTrackingField(string value, bool sending)
        {
            MapToHumanRedable(value);
        }

        public void MapToHumanRedable(string value)
        {
            int valueInt = Int32.Parse(value);
            // A week counts as 5 days of 8 hours. For example, 150000 gives 1w (144000), 0d, 1h
            // (3600) and 40m from the remaining 2400. Seconds under a minute are dropped, and
            // 97200 ends with a trailing space as "3d 3h ".
            int weeks = valueInt / (5 * 8 * 3600);
            valueInt -= weeks * (5 * 8 * 3600);
            int days = valueInt / (8 * 3600);
            valueInt -= days * (8 * 3600);
            int hours = valueInt / 3600;
            valueInt -= hours * 3600;
            int minutes = valueInt / 60;
            timeSpent += weeks > 0 ? weeks.ToString() + "w " : "";
            timeSpent += days > 0 ? days.ToString() + "d " : "";
            timeSpent += hours > 0 ? hours.ToString() + "h " : "";
            timeSpent += minutes > 0 ? minutes.ToString() + "m" : "";
        }

        public string ResolveViewable()
        {
            return timeSpent;
        }
    }
}
