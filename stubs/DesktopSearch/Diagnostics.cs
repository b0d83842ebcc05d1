// STAND-IN for the app's logging and diagnostics helpers: the memory log and the startup profiler
// write to the common log; the GDI monitor and leak check, which need Windows, do nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using Priritia.Common.Logging;
using SplashScreen = Priritia.DesktopSearch.View.Initializing.SplashScreen;

namespace Priritia.Common.Logging.MemoryLogging
{
    public class MemoryLogger
    {
        public void Info(string text) { Logger.AddLogMessage(Logger.Level.Info, text); }

        public void Warn(string text) { Logger.AddLogMessage(Logger.Level.Warn, text); }

        public void Error(string text, Exception exception = null) { Logger.AddLogMessage(Logger.Level.Error, exception == null ? text : text + Environment.NewLine + exception); }

        public void Fatal(string text) { Logger.AddLogMessage(Logger.Level.Fatal, text); }

        public void MemoryFootprintSummary()
        {
            Info("Working set: " + Environment.WorkingSet + " bytes, managed heap: " + GC.GetTotalMemory(false) + " bytes");
        }
    }

    public static class DebugGlobals
    {
        public static readonly MemoryLogger MemLog = new MemoryLogger();

        /// <summary>
        /// Logs to Logs\Priritia.log in the profile folder.
        /// </summary>
        public static void InitMemoryLogging(string profilePath)
        {
            var logs = Path.Combine(profilePath, "Logs");
            Directory.CreateDirectory(logs);
            var appender = new log4net.Appender.FileAppender { File = Path.Combine(logs, "Priritia.log"), AppendToFile = true, Layout = new log4net.Layout.PatternLayout("%date %level %message%newline") };
            appender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(Logger).Assembly), appender);
        }
    }
}

namespace Priritia.Common.Logging.DiagnosticLogging
{
    public class CdsDiagnostic
    {
        private readonly string m_logsDirectory;
        private readonly string m_product;

        public CdsDiagnostic(string logsDirectory, string rootDirectoryName, string profileVersion)
        {
            m_logsDirectory = logsDirectory;
            m_product = rootDirectoryName + " " + profileVersion;
        }

        /// <summary>
        /// Writes the process's state into a diagnostic file in the logs folder.
        /// </summary>
        public void LogToFile()
        {
            Directory.CreateDirectory(m_logsDirectory);
            var process = Process.GetCurrentProcess();
            File.WriteAllText(Path.Combine(m_logsDirectory, "Diagnostic-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".txt"),
                m_product + Environment.NewLine + Environment.OSVersion + Environment.NewLine +
                "Working set: " + process.WorkingSet64 + Environment.NewLine + "Threads: " + process.Threads.Count + Environment.NewLine);
        }
    }
}

namespace Priritia.Common.Library.Diagnostic
{
    public static class StartupProfiler
    {
        private static readonly Stopwatch Watch = new Stopwatch();

        public static void Start() { Watch.Restart(); }

        public static void Add(string step) { Logger.AddLogMessage(Logger.Level.Debug, Watch.ElapsedMilliseconds + " ms: " + step); }

        public static void Stop() { Watch.Stop(); Add("startup done"); }
    }
}

namespace Priritia.Common.Library.System.Diagnostics
{
    public static class MemoryBenchmark
    {
        public static void CheckLeaks() { }
    }
}

namespace Priritia.Common.SharedLibrary.System.Graphic
{
    public static class GdiResourceMonitor
    {
        public static void Start(int periodInSeconds) { }
    }
}

namespace Priritia.Common.SharedLibrary.SystemInfo
{
    public class OutlookInfo { }

    public static class WindowsSession
    {
        public static DateTime GetLastRebootUtcTime()
        {
            return DateTime.UtcNow.AddMilliseconds(-(uint)Environment.TickCount);
        }
    }
}

namespace Priritia.DesktopSearch.Common.Logging
{
    public static class SystemInitializerLogging
    {
        /// <summary>
        /// The splash screen that start-up messages go to; null when there is none.
        /// </summary>
        public static SplashScreen SplashScreen { get; private set; }

        public static void SetSplashScreen(SplashScreen splashScreen) { SplashScreen = splashScreen; }
    }
}

namespace Priritia.Common.Library.System.Threading
{
    public static class ThreadExtension
    {
        public static void SetAFriendlyName(string name)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = name;
            }
        }
    }

    public static class ThreadExecution
    {
        public static void ExecuteInMainThreadSynchronously(Action action)
        {
            Application.Current.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action on the main thread; a failure to queue it is logged at the level given.
        /// </summary>
        public static void ExecuteInMainThread(this Action action, Logger.Level level)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(action);
            }
            catch (global::System.Exception exception)
            {
                Logger.AddLogMessage(level, exception.ToString());
            }
        }
    }
}
