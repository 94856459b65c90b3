/*
 * Reads numeric fields as text with commas turned into dots, except the three time-tracking system
 * fields, which are rendered through TimeTrackingField. Writing parses the cell as an
 * invariant-culture double. Text that is not a number gives the translated not-a-number error
 * instead of an exception.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Translations;

    internal class NumberFieldFactory : IFieldFactory
    {
        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            if (schema.System != null)
                if (schema.System.Equals("timeestimate") ||
                    schema.System.Equals("timeoriginalestimate") ||
                    schema.System.Equals("timespent"))
                {
                    return new Field(new TimeTrackingField(field.Value.ToString()).ResolveViewable());
                }
            // "1,5" is shown as "1.5", so the outgoing parse reads it back with the dot as the
            // decimal mark.
            return new Field(field.Value.ToString().Replace(",", "."));
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            if (!string.IsNullOrEmpty(field.Value))
            {
                try
                {
                    // A comma is read as a dot, as Resolve writes it, and the dot is the decimal
                    // mark. An empty cell sends null to clear the field.
                    return new PreparedField(field.Key, Convert.ToDouble(field.Value.Replace(",", "."), CultureInfo.InvariantCulture));
                }
                catch (FormatException)
                {
                    // Only FormatException is turned into a field error here.
                    return new PreparedField(field.Key).SetError(translate.FieldFactoryNotANumber);
                }
            }
            else return new PreparedField(field.Key, null);
        }
    }
}
