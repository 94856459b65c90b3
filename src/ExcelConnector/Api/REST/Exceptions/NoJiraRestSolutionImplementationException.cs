/*
 * Named exception type for a missing Jira REST solution implementation; its three constructors
 * only forward a message and an inner exception to Exception.
 */
using System;

namespace ExcelConnector.Api.REST.Exceptions
{
    public class NoJiraRestSolutionImplementationException : Exception
    {
        public NoJiraRestSolutionImplementationException()
        {
        }

        public NoJiraRestSolutionImplementationException(string message) : base(message)
        {
        }

        public NoJiraRestSolutionImplementationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
