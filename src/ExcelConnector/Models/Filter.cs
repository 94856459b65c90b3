namespace ExcelConnector.Models
{
    /// <summary>
    /// A saved Jira filter, or one of the built-in queries: its id, name and JQL.
    /// </summary>
    public class Filter
    {
        private int id;
        private string name;
        private string jql;

        public int Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Jql { get { return jql; } set { jql = value; } }

        public Filter() { }

        public Filter(string name, string jql)
        {
            this.name = name;
            this.jql = jql;
        }
    }
}
