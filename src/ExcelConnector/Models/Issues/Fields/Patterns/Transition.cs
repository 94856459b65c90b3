/*
 * A workflow transition with its id, name, target status and the fields it offers, keyed by field
 * id.
 */
using ExcelConnector.Models.Metas;
using System.Collections.Generic;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class Transition
    {
        private string id;
        private string name;
        private To to;
        private Dictionary<string, MetaField> fields;

        public string Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public To To { get => to; set => to = value; }
        public Dictionary<string, MetaField> Fields { get => fields; set => fields = value; }
    }
}
