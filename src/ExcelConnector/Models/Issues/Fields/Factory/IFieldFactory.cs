/*
 * Declares field conversion in both directions: Resolve builds a Field from a key-value pair and
 * its schema, and PrepareOutgoing builds a PreparedField from a string value, its metadata and a
 * project name.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.Issues.Fields.Factory
{
    public interface IFieldFactory
    {
        Field Resolve(KeyValuePair<string, object> field, Metas.Schema schema);

        PreparedField PrepareOutgoing(KeyValuePair<string, string> field, Metas.MetaField meta, string projectName);
    }
}
