using System.Reflection;
using log4net;

namespace ExcelConnector.Utils
{
    /// <summary>
    /// Debug mode is on while the logging level lets debug messages through.
    /// </summary>
    public class DebugController
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool IsOn()
        {
            return log.IsDebugEnabled;
        }
    }
}
