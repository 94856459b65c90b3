/*
 * Holds the name of a status category.
 */
namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class StatusCategory
    {
        private string name;

        public string Name { get => name; set => name = value; }
    }
}
