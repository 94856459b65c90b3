using System;
using System.IO;
using log4net;
using System.Reflection;
using log4net.Config;

namespace Excel2JIRA.Log
{
    /// <summary>
    /// A static wrapper around log4net; every message goes through WriteLog.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// The Logging variable, which we will use for writing
        /// </summary>
        private static readonly ILog logger;

        /// <summary>
        /// Static constructor which is called only one time, the first time 
        /// that logger class is used.
        /// </summary>
        static Logger()
        {
            // The logger must be assigned before the WriteLog calls below, because they use it.
            // The config path is relative, so it resolves against the process's current directory.
            logger = LogManager.GetLogger(typeof(Logger));
            //Configures log4net using the add-in's XML config file.
            XmlConfigurator.Configure(new FileInfo("Excel Connector for JIRA.dll.config"));  
            // One startup entry per level shows in the file which levels the config lets through.
            Logger.WriteLog(LogLevel.INFO, "Starting Excel Connector " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            //First log, so we debug
            Logger.WriteLog(LogLevel.DEBUG, "Logging DEBUG");
            //First log, so we error
            Logger.WriteLog(LogLevel.ERROR, "Logging ERROR");
            //First log, so we fatal
            Logger.WriteLog(LogLevel.FATAL, "Logging FATAL");
            //First log, so we info
            Logger.WriteLog(LogLevel.INFO, "Logging INFO");
            //First log, so we warn
            Logger.WriteLog(LogLevel.WARN, "Logging WARN");
            //Writing that the logger is now operational            
            Logger.WriteLog(LogLevel.INFO, "Logger started.");
        }

        /// <summary>
        /// Main log function. Used for CLASS/STATIC functions to log messages by specifiying messageType.
        /// </summary>
        /// <param name="logLevel">LogLevel</param>
        /// <param name="log">Log to be written</param>
        public static void WriteLog(LogLevel logLevel, string log)
        {
            switch (logLevel)
            {
                case LogLevel.DEBUG:
                // Any LogLevel value without its own case is logged as Debug.
                default:
                    {
                        logger.Debug(log);
                        break;
                    }
                case LogLevel.ERROR:
                    {
                        logger.Error(log);
                        break;
                    }
                case LogLevel.FATAL:
                    {
                        logger.Fatal(log);
                        break;
                    }
                case LogLevel.INFO:
                    {
                        logger.Info(log);
                        break;
                    }
                case LogLevel.WARN:
                    {
                        logger.Warn(log);
                        break;
                    }
            }
        }
    }
}
