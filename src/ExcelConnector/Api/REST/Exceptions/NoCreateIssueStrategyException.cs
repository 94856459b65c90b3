/*
 * Named exception type for a missing issue-creation strategy, with the three usual constructors:
 * empty, message, and message with inner cause.
 */
using System;

namespace ExcelConnector.Api.REST.Exceptions
{
    public class NoCreateIssueStrategyException : Exception
    {
        public NoCreateIssueStrategyException()
        {
        }

        public NoCreateIssueStrategyException(string message) : base(message)
        {
        }

        public NoCreateIssueStrategyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
