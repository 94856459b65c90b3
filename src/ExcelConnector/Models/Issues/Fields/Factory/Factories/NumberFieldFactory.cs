namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System;
    using System.Collections.Generic;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Translations;

    /// <summary>
    /// Time-tracking numbers are shown as readable durations. Other numbers are shown with a dot as
    /// the decimal mark.
    /// </summary>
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
            return new Field(field.Value.ToString().Replace(",", "."));
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            if (!string.IsNullOrEmpty(field.Value))
            {
                try
                {
                    // Parsing uses the current culture, so the accepted decimal mark depends on
                    // the user's settings. An empty cell sends null to clear the field.
                    return new PreparedField(field.Key, Convert.ToDouble(field.Value));
                }
                catch (FormatException)
                {
                    return new PreparedField(field.Key).SetError(translate.FieldFactoryNotANumber);
                }
            }
            else return new PreparedField(field.Key, null);
        }
    }
}
