/*
 * The target of a transition: the status name and its status category.
 */
namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class To
    {
        private StatusCategory statusCategory;
        private string name;

        public StatusCategory StatusCategory { get => statusCategory; set => statusCategory = value; }
        public string Name { get => name; set => name = value; }
    }
}
