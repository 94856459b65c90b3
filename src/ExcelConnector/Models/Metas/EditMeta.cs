using System.Collections.Generic;

namespace ExcelConnector.Models.Metas
{
    /// <summary>
    /// The fields an issue can be edited in, by field id.
    /// </summary>
    public class EditMeta
    {
        private Dictionary<string, MetaField> fields;

        public Dictionary<string, MetaField> Fields { get { return fields; } set { fields = value; } }
    }
}
