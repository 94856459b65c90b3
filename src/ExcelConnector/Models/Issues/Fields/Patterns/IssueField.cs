/*
 * An issue reference whose viewable content is its key.
 */
namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class IssueField : Field
    {
        private string key;

        public string Key { get => key; set => key = value;}

        public void ResolveViewable()
        {
            // Copies Key into the ViewableContent inherited from Field.
            ViewableContent = Key;
        }
    }
}
