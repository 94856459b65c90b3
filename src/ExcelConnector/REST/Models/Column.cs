/*
 * A mutable description of one column: a visibility flag, a name and a key, set through the
 * properties or all at once through the three-argument constructor.
 */
namespace ExcelConnector.REST.Models
{
    public class Column
    {
        private bool isVisible;
        private string name;
        private string key;

        public bool IsVisible
        {
            get { return isVisible; }
            set { this.isVisible = value; }
        }

        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public string Key
        {
            get { return key; }
            set { this.key = value; }
        }

        /// <summary>
        /// Leaves isVisible false and name and key null until the properties are assigned.
        /// </summary>
        public Column()
        {
        }

        public Column(bool isVisible, string name, string key)
        {
            this.isVisible = isVisible;
            this.name = name;
            this.key = key;
        }
    }
}
