namespace Excel2JIRA.Log
{
    /// <summary>
    /// Severity of a message passed to Logger.WriteLog; each value goes to the log4net call of the
    /// same name.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }
}
