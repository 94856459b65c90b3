/*
 * Reads a JSON object with a key and shows its ResolveViewable text. Writing wraps the cell text
 * as { key }, upper-cased only when the schema type is issuelink.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System.Collections.Generic;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Translations;
    using Newtonsoft.Json;

    public class FieldWithKeyFactory : IFieldFactory
    {
        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            return new Field(JsonConvert.DeserializeObject<FieldWithKey>(field.Value.ToString()).ResolveViewable());
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            if (meta.Schema.Type.Equals("issuelink"))
            {
                // The null-conditional call keeps a null cell as a null key instead of throwing.
                return new PreparedField(field.Key, new { key = field.Value?.ToUpper() });
            }
            else
                return new PreparedField(field.Key, new { key = field.Value });
        }
    }
}
