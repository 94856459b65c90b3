/*
 * Reads a JSON object carrying a name and shows its ResolveViewable text. Writing sends the cell
 * text unchanged as { name }, with no lookup or validation, so an empty cell sends an empty or
 * null name.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System.Collections.Generic;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Translations;
    using Newtonsoft.Json;

    internal class FieldWithNameFactory : IFieldFactory
    {
        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            return new Field(JsonConvert.DeserializeObject<FieldWithName>(field.Value.ToString()).ResolveViewable());
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            return new PreparedField(field.Key, new { name = field.Value });
        }
    }
}
