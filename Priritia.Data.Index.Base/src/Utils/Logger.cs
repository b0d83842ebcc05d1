using System.Diagnostics;
using log4net;

namespace Priritia.Data.Index.Utils
{
    /// <summary>
    /// The index library's log, written through log4net under the calling class's name.
    /// </summary>
    public class Logger
    {
        private readonly ILog _log;

        internal Logger(ILog log)
        {
            _log = log;
        }

        public void Warn(string message)
        {
            _log.Warn(message);
        }
    }

    public static class LoggingFactory
    {
        /// <summary>
        /// Returns the logger named after the class that asks for it.
        /// </summary>
        public static Logger GetLogger()
        {
            return new Logger(LogManager.GetLogger(new StackFrame(1).GetMethod().DeclaringType));
        }
    }
}
