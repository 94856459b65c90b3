using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Constants;
using ExcelConnector.Models.Issues.Fields;
using Newtonsoft.Json.Linq;
using Ninject;

namespace ExcelConnector.Models.Issues
{
    /// <summary>
    /// One sheet row as sent to Jira: its key ("%" for a new issue) and its fields in their
    /// outgoing shape. Serialised as the create or update body {"key": ..., "fields": {...}}; the
    /// row index stays out of it.
    /// </summary>
    public class IssueToSend
    {
        public string key;
        public Dictionary<string, object> fields;
        private readonly int rowIndex;

        /// <summary>
        /// The sheet values are mapped by FieldsBuilder; a field it can't map is kept under a
        /// prefixed key, which makes the issue invalid.
        /// </summary>
        public IssueToSend(Dictionary<string, string> sheetFields, int row)
        {
            key = sheetFields[FieldTypes.ISSUE_KEY];
            fields = Ninjector.ninject.Get<FieldsBuilder>().GetOutgoingFields(sheetFields);
            rowIndex = row;
        }

        public bool IsValid()
        {
            return !fields.Keys.Any(fieldKey => fieldKey.StartsWith(SheetConstants.FAILED_ISSUE_MAPPING));
        }

        /// <summary>
        /// The fields that failed to map; each Key is the column key of its cell.
        /// </summary>
        public List<PreparedField> GetFailedFields()
        {
            return fields.Where(field => field.Key.StartsWith(SheetConstants.FAILED_ISSUE_MAPPING))
                .Select(field => (PreparedField)field.Value).ToList();
        }

        public int GetRowIndex()
        {
            return rowIndex;
        }

        /// <summary>
        /// The key of the parent the row names, or null when it names none. An existing issue's
        /// parent goes out as {"value": key} (FieldsBuilder maps it as a string: edit meta has no
        /// parent), a new issue's as {"key": key}.
        /// </summary>
        public string GetParentId()
        {
            return fields.TryGetValue(FieldTypes.PARENT, out object parent) && parent != null
                ? (string)(JObject.FromObject(parent)["key"] ?? JObject.FromObject(parent)["value"])
                : null;
        }

        public string GetIssueTypeId()
        {
            return (string)JObject.FromObject(fields[FieldTypes.ISSUE_TYPE])["id"];
        }
    }
}
