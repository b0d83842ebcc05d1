using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Priritia.Common.Library.Exception;
using Priritia.Common.Library.System.Threading;
using Priritia.Common.Logging;
using Priritia.DesktopSearch.Branding;
using Priritia.Plugins.PluginsService.Rpc;

namespace Priritia.Plugins.PluginsService
{
    /// <summary>
    /// Interaction logic for PluginsServiceApp.xaml
    /// </summary>
    public sealed partial class PluginsServiceApp : Application, IPluginsServiceApp
    {
        #region Const

        // Configuration xml for logging
        private const string LogConfig =
"<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n" +
"<configuration>\r\n" +
"\r\n" +
"    <log4net>\r\n" +
"\r\n" +
"    <root>\r\n" +
"        <level value=\"ALL\" />\r\n" +
"        <appender-ref ref=\"PriritiaAppender\" />\r\n" +
"    </root>\r\n" +
"\r\n" +
// Should log Priritia.Plugins.PluginsService info
"    <logger name=\"PluginsService\" additivity=\"true\">\r\n" +
"        <level value=\"INFO\" />\r\n" +
"    </logger>\r\n" +
"\r\n" +
// Should log Priritia library info
"    <logger name=\"Priritia\" additivity=\"true\">\r\n" +
"        <level value=\"INFO\" />\r\n" +
"    </logger>\r\n" +
"\r\n" +
// Should log Priritia.Data library info
"    <logger name=\"Priritia.Data\" additivity=\"true\">\r\n" +
"    <level value = \"INFO\" />\r\n" +
"    </logger>\r\n" +
"\r\n" +
"    <logger name=\"Priritia.Plugins\" additivity=\"true\">\r\n" +
"        <level value=\"INFO\" />\r\n" +
"    </logger>\r\n" +
"\r\n" +
// Log file is located in the config path for the executing application
"    <appender name=\"PriritiaAppender\" type=\"log4net.Appender.RollingFileAppender\">\r\n" +
"        <file type=\"log4net.Util.PatternString\" value=\"{0}\\Logs\\PriritiaPlugins.log4\" />\r\n" +
"        <encoding value=\"utf-8\" />\r\n" +
"        <appendToFile value=\"true\" />\r\n" +
"        <rollingStyle value=\"Size\" />\r\n" +
"        <maximumFileSize value=\"32MB\" />\r\n" +
"        <maxSizeRollBackups value=\"4\" />\r\n" +
"        <staticLogFileName value=\"true\" />\r\n" +
"        <preserveLogFileNameExtension value=\"true\" />\r\n" +
"        <layout type=\"log4net.Layout.XmlLayoutSchemaLog4j\">\r\n" +
"            <locationInfo value=\"true\" />\r\n" +
"        </layout>\r\n" +
"    </appender>\r\n" +
"    </log4net>\r\n" +
"\r\n" +
"</configuration>\r\n";

        #endregion Const

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PluginsServiceApp()
        {
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Method to run when we start the application.
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event.
        /// </param>
        /// <param name="arguments">
        /// Event arguments.
        /// </param>
        private void AppStartup(object sender, StartupEventArgs arguments)
        {
            // Only one instance may run. A second instance stops here before it writes the log
            // config or opens the pipe, so it leaves the running instance's resources alone.
            if (MutexHelper.IsMutexAlreadyCreated())
            {
                // Shutdown raises Exit, and FinalizeApp then runs with null fields; the
                // null-conditional disposes handle that.
                Current.Shutdown();
                return;
            }

            try
            {
                // Logging must be set up before the first Logger call. Its folder is
                // LocalApplicationData\CompanyName\ProductName.
                InitializeLogging(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    BrandingInfo.CompanyName,
                    BrandingInfo.ProductName));

                Logger.AddLogMessage(Logger.Level.Info, "PluginsService starting.");

                // The task wrapper uses the dispatcher to initialize the task scheduler
                // that is always using the thread from where the constructor is called.
                m_rpcConnection = new RpcConnection(this, out m_initialized);

                // Create a new mutex
                if (!CreateANewMutex())
                {
                    // A failure to create the mutex is only logged. The RPC service is already
                    // running and stays up.
                    Logger.AddLogMessage(Logger.Level.Error,
                        "PluginsService: Error occur while creating the mutex.");
                }
            }
            catch (Exception exception)
            {
                exception.Handle();
                // The out argument from RpcConnection may already have set the flag to true, so it
                // is cleared again before the process exits with code 0.
                m_initialized = false;
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Finalize Application instance.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        ~PluginsServiceApp()
        {
            try
            {
                // FinalizeApp can run more than once, from Exit, SessionEnding and here. It nulls
                // every field it disposes, so a repeat call does nothing.
                FinalizeApp();
            }
            catch (Exception exception)
            {
                exception.Handle();
                m_initialized = false;
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Initialize logging for the plugin service.
        /// </summary>
        /// <param name="profilePath">Path to server profile folder.</param>
        private static void InitializeLogging(string profilePath)
        {
            // The config file is written only when it is missing. An existing file is kept as it
            // is, so changes to LogConfig reach only new profiles.
            var configPath = Path.Combine(profilePath, "PriritiaPluginsServiceConfig.xml");

            // Configure log4net
            if (!File.Exists(configPath))
            {
                // Write the config file
                var logConfigXml = string.Format(LogConfig, profilePath);
                // WriteAllText does not create the profile folder, so it is made first. In
                // LogConfig, {0} becomes profilePath, which gives
                // profilePath\Logs\PriritiaPlugins.log4. With 32MB files and 4 backups, the logs
                // hold about 160MB at most. Any literal brace added to LogConfig must be doubled,
                // or string.Format throws.
                Directory.CreateDirectory(profilePath);
                File.WriteAllText(configPath, logConfigXml);
            }

            // Start logging
            LoggingFactory.InitializeLogging(profilePath, configPath);

            // Handle async unobserved exceptions
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            // Handle background unobserved exceptions
            TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Handle an exception for the current domain.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject is not always an Exception. In that case the cast passes null to
                // HandleException.
                ThreadingHelper.PostTaskFactoryAction(() => HandleException(e.ExceptionObject as Exception));
            }
            catch (Exception exception)
            {
                exception.Handle();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Task is raising an unobserved exception.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            try
            {
                // Marking the exception observed first stops the runtime from escalating it, even
                // under a policy that terminates the process on unobserved task exceptions.
                e.SetObserved();
                ThreadingHelper.PostTaskFactoryAction(() => HandleException(e.Exception));
            }
            catch (Exception exception)
            {
                exception.Handle();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Method to run when we receive an unhandled exception.
        /// </summary>
        /// <param name="exception">
        /// Exception raised.
        /// </param>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static void HandleException(Exception exception)
        {
            try
            {
                // The shutdown reason is logged at Info level.
                exception.Handle(Logger.Level.Info, "Unhandled exception occurred. Shutting down PluginsService.");

                // Shutdown raises Exit, which runs FinalizeApp. Off the dispatcher thread,
                // Shutdown throws, and the catch then falls back to Environment.Exit.
                Current.Shutdown();
            }
            catch (Exception handlingException)
            {
                handlingException.Handle();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Method to run when the application is exiting.
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        private void AppExit(object sender, ExitEventArgs e)
        {
            try
            {
                FinalizeApp();
            }
            catch (Exception exception)
            {
                exception.Handle();
                m_initialized = false;
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Method to run when the when the session is ending.
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private void AppSessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            try
            {
                // Resources are released before the session ends. A later Exit calls FinalizeApp
                // again, and that second call does nothing.
                FinalizeApp();
            }
            catch (Exception exception)
            {
                exception.Handle();
                m_initialized = false;
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Method to run when we receive an unhandled exception.
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1062:Validate arguments of public methods",
            Justification = "e will never be null")]
        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                // Setting Handled stops WPF's default crash, so the process shuts down through
                // HandleException instead.
                e.Handled = true;
                HandleException(e.Exception);
            }
            catch (Exception exception)
            {
                exception.Handle();
                m_initialized = false;
                Environment.Exit(0);
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Finalizer.
        /// </summary>
        private void FinalizeApp()
        {
            // The flag is cleared first, so RPC callbacks report not initialized while the
            // connection is being torn down.
            m_initialized = false;

            // Destroy the RPC connection
            m_rpcConnection?.Dispose();
            // The pipe is closed before the mutex is released, so a new instance can start only
            // after this one has stopped serving.
            m_rpcConnection = null;

            // Release the mutex if it has been created
            m_mutex?.Dispose();
            m_mutex = null;
        }

        /// <summary>
        /// Indicate whether the service instance is initialized.
        /// </summary>
        /// <returns>Whether the service instance is initialized.</returns>
        public bool IsServiceInstanceInitialized()
        {
            return m_initialized;
        }

        /// <summary>
        /// Method that creates a new mutex for the destination path and returns it.
        /// </summary>
        /// <returns>true if a new mutex was successfully created, false otherwise.</returns>
        private bool CreateANewMutex()
        {
            // The helper assigns m_mutex through the ref argument.
            return MutexHelper.CreateANewMutex(ref m_mutex);
        }

        #endregion Methods

        #region Attributes
        /// <summary>
        /// Mutex used to verify only one instance of the application is launched.
        /// </summary>
        private Mutex? m_mutex;

        /// <summary>
        /// Plugins service rpc connection.
        /// </summary>
        private RpcConnection? m_rpcConnection;

        /// <summary>
        /// Indicate whether the private service instance has been initialized.
        /// </summary>
        private bool m_initialized;
        #endregion Attributes
    }
}
