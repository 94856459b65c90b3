/*
 * Formats a field-to-message map as text: a leading newline, then one "key: value" line per entry
 * in dictionary order, so {summary: required} becomes "\nsummary: required\n".
 */
using System.Collections.Generic;
using System.Text;

namespace ExcelConnector.Api.REST.Models
{
    public class ErrorResponeTemplate
    {
        public Dictionary<string, string> errors;

        private Dictionary<string, string> Errors
        {
            set { errors = value; }
            get { return errors; }
        }

        public override string ToString()
        {
            var separator = "\n";
            StringBuilder messages = new StringBuilder();
            messages.Append(separator);

            foreach (var key in errors.Keys)
            {
                messages.Append(key).Append(": ").Append(errors[key]).Append(separator);
            }

            return messages.ToString();
        }
    }
}
