/*
 * Flattens a list of Jira Error objects into one indented text report. General messages and field
 * errors ("field: message") are gathered from all errors, then each group is printed under its
 * translated heading only when it has entries.
 */
using System.Collections.Generic;
using System.Text;

namespace ExcelConnector.Api.REST.Models
{
    public class ErrorTemplate
    {
        private List<Error> errors;

        public List<Error> Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        public override string ToString()
        {
            var separator = "\n";
            var subSeparator = "    ";

            StringBuilder stringJoiner = new StringBuilder();
            // Messages are collected across all errors before anything is written, so each heading
            // appears once rather than once per error.
            List<string> messages = new List<string>();
            List<string> elements = new List<string>();

            // Every Error must have ElementErrors; a null ErrorMessages or Errors collection is
            // skipped.
            foreach (Error error in errors)
            {
                if (error.ElementErrors.ErrorMessages != null)
                foreach (string elementErrorMessage in error.ElementErrors.ErrorMessages)
                {
                    messages.Add(elementErrorMessage);
                }

                if (error.ElementErrors.Errors != null)
                foreach (string elementErrorElement in error.ElementErrors.Errors.Keys)
                {
                    elements.Add(elementErrorElement + ": " + error.ElementErrors.Errors[elementErrorElement]);
                }
            }

            // The report opens with two newlines. For example, one error with message x and field
            // summary=y gives the messages heading, "    x", a blank line, then the fields
            // heading, "    summary: y" and a blank line.
            stringJoiner.Append(separator).Append(separator);

            // An empty group is left out entirely, heading included; with no entries at all the
            // result is just the two newlines.
            if (messages.Count > 0)
            {
                stringJoiner.Append(Translations.translate.ErrorTemplateMessages).Append(separator);
                foreach (string message in messages)
                {
                    stringJoiner.Append(subSeparator).Append(message).Append(separator);
                }
                stringJoiner.Append(separator);
            }

            if (elements.Count > 0)
            {
                stringJoiner.Append(Translations.translate.ErrorTemplate).Append(separator);
                foreach (string element in elements)
                {
                    stringJoiner.Append(subSeparator).Append(element).Append(separator);
                }
                stringJoiner.Append(separator);
            }

            return stringJoiner.ToString();
        }
    }
}
