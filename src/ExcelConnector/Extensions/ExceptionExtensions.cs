using System;

namespace ExcelConnector.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The exception's type, message and stack trace, followed by those of its inner
        /// exceptions, for logs and error dialogs.
        /// </summary>
        public static string StackTraceFormatted(this Exception e)
        {
            return e.ToString();
        }
    }
}
