using System;
using log4net;
using log4net.Core;

namespace ExcelConnector.Extensions
{
    /// <summary>
    /// Logs an exception's stack trace at the level the name says, after the message the caller
    /// logged, and adds the Trace level that ILog lacks.
    /// </summary>
    public static class LogExtensions
    {
        public static void ErrorStackTrace(this ILog log, Exception e)
        {
            log.Error(e.StackTraceFormatted());
        }

        public static void DebugStackTrace(this ILog log, Exception e)
        {
            log.Debug(e.StackTraceFormatted());
        }

        public static void Trace(this ILog log, string message)
        {
            log.Logger.Log(typeof(LogExtensions), Level.Trace, message, null);
        }
    }
}
