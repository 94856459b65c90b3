namespace ExcelConnector.Models.Metas
{
    /// <summary>
    /// A field's schema: its type, the system or custom type id, and the item type of arrays.
    /// </summary>
    public class Schema
    {
        private string type;
        private string system;
        private string custom;
        private string items;

        public string Type { get { return type; } set { type = value; } }
        public string System { get { return system; } set { system = value; } }
        public string Custom { get { return custom; } set { custom = value; } }
        public string Items { get { return items; } set { items = value; } }
    }
}
