namespace ExcelConnector.Models.Worklog
{
    /// <summary>
    /// The user who logged the work.
    /// </summary>
    public class Author
    {
        private string key;

        public string Key { get { return key; } set { key = value; } }
    }
}
