namespace ExcelConnector.Models
{
    /// <summary>
    /// The issue shown in the issue tab, kept in its Tag; the key is "%" for a new issue.
    /// </summary>
    public class PassDataInRibbon
    {
        public string ProjectName { get; set; }
        public string IssueKey { get; set; }
    }
}
