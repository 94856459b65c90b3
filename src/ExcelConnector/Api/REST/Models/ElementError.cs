/*
 * Holds one error's details in two collections that may be null: Errors maps a field name to its
 * message, and ErrorMessages lists messages not tied to a field.
 */
using System.Collections.Generic;

namespace ExcelConnector.Api.REST.Models
{
    public class ElementError
    {
        private Dictionary<string, string> errors;
        private List<string> errorMessages;

        public Dictionary<string, string> Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        public List<string> ErrorMessages
        {
            get { return errorMessages; }
            set { errorMessages = value; }
        }
    }
}
