/*
 * Holds a key and shows it unchanged as the viewable text, including null.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class FieldWithKey
    {
        private string key;

        public string Key { get => key; set => key = value; }

        public string ResolveViewable()
        {
            return Key;
        }
    }
}
