/*
 * Plain mutable model for error details: a map of string keys to string messages plus a separate
 * message list, each exposed through simple get/set properties.
 */
using System.Collections.Generic;

namespace ExcelConnector.REST.Models
{
    public class ElementError
    {
        /// <summary>
        /// Neither collection is initialised here, so both properties return null until they are
        /// assigned.
        /// </summary>
        private Dictionary<string, string> errors;
        private List<string> errorMessages;

        public Dictionary<string, string> Errors
        {
            get
            {
                return errors;
            }

            set
            {
                errors = value;
            }
        }
        public List<string> ErrorMessages
        {
            get
            {
                return errorMessages;
            }

            set
            {
                errorMessages = value;
            }
        }
    }
}
