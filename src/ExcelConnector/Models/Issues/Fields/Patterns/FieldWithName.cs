/*
 * Holds a name and shows it unchanged as the viewable text, including null.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class FieldWithName
    {
        private string name;

        public string Name { get => name; set => name = value; }

        public string ResolveViewable()
        {
            return name;
        }
    }
}
