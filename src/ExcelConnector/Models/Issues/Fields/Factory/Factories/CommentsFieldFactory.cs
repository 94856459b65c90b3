/*
 * Comment fields are read only: the JSON value is deserialized to a CommentField and shown through
 * ResolveViewable, and outgoing values are always marked NotImplemented.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System.Collections.Generic;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using Newtonsoft.Json;

    public class CommentsFieldFactory : IFieldFactory
    {
        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            return new Field(JsonConvert.DeserializeObject<CommentField>(field.Value.ToString()).ResolveViewable());
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            return new PreparedField(field.Key).NotImplemented();
        }
    }
}
