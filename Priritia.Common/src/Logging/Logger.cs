using System.IO;
using log4net;
using log4net.Config;

namespace Priritia.Common.Logging
{
    /// <summary>
    /// The applications' log, written through log4net once LoggingFactory has configured it.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// The plugins service writes the levels in mixed case, the desktop app in capitals; both
        /// spellings name the same level.
        /// </summary>
        public enum Level
        {
            Debug, Info, Warn, Error, Fatal,
            INFO = Info, WARN = Warn, FATAL = Fatal
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));

        public static void AddLogMessage(Level level, string text)
        {
            switch (level)
            {
            case Level.Debug: Log.Debug(text); break;
            case Level.Info: Log.Info(text); break;
            case Level.Warn: Log.Warn(text); break;
            case Level.Error: Log.Error(text); break;
            default: Log.Fatal(text); break;
            }
        }
    }

    public static class LoggingFactory
    {
        /// <summary>
        /// Configures log4net from the configuration file, whose appenders write below the
        /// profile folder; the folder's Logs directory is made first.
        /// </summary>
        public static void InitializeLogging(string profilePath, string configPath)
        {
            Directory.CreateDirectory(Path.Combine(profilePath, "Logs"));
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), new FileInfo(configPath));
        }
    }
}
