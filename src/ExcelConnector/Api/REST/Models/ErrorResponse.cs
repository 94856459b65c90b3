/*
 * Wraps the error messages from a Jira error body and renders them through translated format
 * strings, either as one comma-joined line or as a bulleted block.
 */
using System.Collections.Generic;

namespace ExcelConnector.Api.REST.Models
{
    public class ErrorResponse
    {
        /// <summary>
        /// Shared instance with an empty message list, used by ErrorResponseException when no body
        /// is given.
        /// </summary>
        public static ErrorResponse EMPTY = new ErrorResponse();

        private List<string> errorMessages;

        public List<string> ErrorMessages
        {
            get { return errorMessages; }
            set { errorMessages = value; }
        }

        public ErrorResponse()
        {
            this.errorMessages = new List<string>();
        }

        public override string ToString()
        {
            return string.Format(Translations.translate.ErrorResponse, string.Join(",", errorMessages.ToArray()));
        }

        public string ToHumanReadableString()
        {
            if (ErrorMessages.Count == 0)
            {
                return Translations.translate.ErrorResponseNoMessages;
            }
            else
            {
                // With messages ["a","b"] the format arguments are "\n - " and "a\n - b", so the
                // format string places the first bullet itself.
                return string.Format(Translations.translate.ErrorResponseMessages, "\n - ", string.Join("\n - ", errorMessages.ToArray()));
            }
        }
    }
}
