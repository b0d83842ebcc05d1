/*
 * Tests the plugin-service host: an RpcConnection that reports whether it came up and forwards the
 * initialized query to the app, the named mutex that lets a second instance detect the first, and
 * log4net setup from a configuration file. The log4net collection keeps these tests from running
 * in parallel with other tests that reconfigure the shared log4net repository.
 */
using System;
using System.IO;
using System.Threading;
using log4net;
using Priritia.Common.Library.Exception;
using Priritia.Common.Library.System.Threading;
using Priritia.Common.Logging;
using Priritia.Plugins.CommonPlugin.Plugin;
using Priritia.Plugins.PluginsService;
using Priritia.Plugins.PluginsService.Rpc;
using Xunit;

namespace Priritia.Tests
{
    [Collection("log4net")]
    public class PluginsServiceTests
    {
        private sealed class App : IPluginsServiceApp
        {
            /// <summary>
            /// The test sets this field directly, so the connection's answer can be flipped without
            /// building a new connection.
            /// </summary>
            public bool Initialized;
            public bool IsServiceInstanceInitialized() { return Initialized; }
        }

        [Fact]
        public void TheConnectionComesUpAndAnswersFromTheApp()
        {
            var app = new App { Initialized = true };
            // Initialized only once the pipe host has opened.
            var connection = new RpcConnection(app, out var initialized);
            Assert.True(initialized);
            // The messaging thread is expected to be set on PluginServices.Current once the
            // connection is up.
            Assert.NotNull(PluginServices.Current.MessagingThread);
            Assert.True(connection.IsServiceInstanceInitialized());
            // The connection asks the app on each call and does not cache the answer, so the
            // change shows at once.
            app.Initialized = false;
            Assert.False(connection.IsServiceInstanceInitialized());

            connection.Dispose();
            // A second Dispose must not throw.
            connection.Dispose();
        }

        [Fact]
        public void ASecondInstanceSeesTheMutexOfTheFirst()
        {
            // No instance mutex exists when the test starts. CreateANewMutex returns true only for
            // the caller that creates the mutex, but the ref parameter receives a handle in both
            // cases, which is why second must be disposed too.
            Assert.False(MutexHelper.IsMutexAlreadyCreated());
            Mutex first = null;
            Assert.True(MutexHelper.CreateANewMutex(ref first));
            Assert.True(MutexHelper.IsMutexAlreadyCreated());
            Mutex second = null;
            Assert.False(MutexHelper.CreateANewMutex(ref second));
            second.Dispose();
            first.Dispose();
            // Once both handles are disposed, the named mutex no longer exists.
            Assert.False(MutexHelper.IsMutexAlreadyCreated());
        }

        [Fact]
        public void LoggingWritesToTheFileItsConfigurationNames()
        {
            // A fresh temp folder serves as the profile for each run, and the config points the
            // file appender at its Logs subfolder.
            var profile = Path.Combine(Path.GetTempPath(), "priritia-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(profile);
            var config = Path.Combine(profile, "config.xml");
            File.WriteAllText(config, string.Format(
                "<log4net><root><level value=\"ALL\" /><appender-ref ref=\"File\" /></root>" +
                "<appender name=\"File\" type=\"log4net.Appender.FileAppender\"><file value=\"{0}/Logs/test.log\" />" +
                "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%level %message%newline\" /></layout></appender></log4net>", profile));
            try
            {
                LoggingFactory.InitializeLogging(profile, config);
                Logger.AddLogMessage(Logger.Level.Info, "service starting");
                // Handle logs the message at the given level along with the exception text, and
                // the assertions below look for both.
                new InvalidOperationException("broken").Handle(Logger.Level.WARN, "while testing");
                // Shutdown flushes and closes the file appender, so the file is complete before it
                // is read.
                LogManager.GetRepository(typeof(Logger).Assembly).Shutdown();

                var text = File.ReadAllText(Path.Combine(profile, "Logs", "test.log"));
                Assert.Contains("INFO service starting", text);
                Assert.Contains("WARN while testing", text);
                Assert.Contains("System.InvalidOperationException: broken", text);
            }
            finally
            {
                // Resetting in finally keeps this configuration from leaking into other tests,
                // even when an assertion fails.
                LogManager.GetRepository(typeof(Logger).Assembly).ResetConfiguration();
                Directory.Delete(profile, true);
            }
        }
    }
}
