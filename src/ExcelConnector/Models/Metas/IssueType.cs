/*
 * Describes an issue type by id, name and subtask flag, with its field metadata in a dictionary
 * keyed by string.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.Metas
{
    public class IssueType
    {
        private string id;
        private string name;
        private Dictionary<string, MetaField> fields;
        private bool subtask;

        public string Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public Dictionary<string, MetaField> Fields { get { return fields; } set { fields = value; } }
        public bool Subtask { get { return subtask; } set { subtask = value; } }
    }
}
