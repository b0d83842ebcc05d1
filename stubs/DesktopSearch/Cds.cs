// STAND-IN for the application core (Cds) and its app services: just enough that the desktop
// search app starts to its main window, forwards command lines, saves its configuration and exits.
// Indexing, searching and the search views are not part of this repository.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Priritia.Common.Configuration;
using Priritia.Common.Library.System.Registry;
using Priritia.Common.Logging;
using Priritia.Common.SharedLibrary.SystemInfo;
using Priritia.DesktopSearch.Controller.AppServices;
using Priritia.DesktopSearch.Controller.AppServices.CommandLine;
using Priritia.DesktopSearch.Controller.Configuration;
using Priritia.DesktopSearch.Controller.Interfaces;

namespace Priritia.DesktopSearch.Controller
{
    public class Cds
    {
        private readonly IDesktopSearchApp m_app;
        private readonly List<Common.CommandLine.CommandLine> m_startupCommands = new List<Common.CommandLine.CommandLine>();
        private IConfigManager m_configManager;
        private CommandLineService m_commandLineService;

        public Cds(IDesktopSearchApp app, OutlookInfo outlookInfo)
        {
            m_app = app;
            AppServices = new CdsAppServices();
        }

        public CdsAppServices AppServices { get; }

        public bool IsStartMinimized { get; set; }

        public ConfigVersion CurrentConfigVersion { get; } = new ConfigVersion();

        /// <summary>
        /// The licence key given on the command line, kept as given; nothing here checks it.
        /// </summary>
        public string CommandLineLicenseKey { get; private set; }

        public void PerformPreStartupActions() { }

        public void PerformInitializeCommandLineService(CommandLineService commandLineService)
        {
            m_commandLineService = commandLineService;
            m_commandLineService.StartListening();
        }

        public async Task AppStartupAsync(IConfigManager configManager)
        {
            m_configManager = configManager;
            m_app.CheckMustRebootFlag();
            m_app.ShowSplashScreen();
            m_app.DisplaySplashScreenMessage(() => "Starting " + ProductName());
            m_app.InitializeAppResources();
            await Task.Yield();
            m_app.SetMainWindowView(new View.Main.MainWindow());
            m_app.HideSplashScreen();
            m_app.ShowMainWindow();
            foreach (var command in m_startupCommands)
            {
                Execute(command);
            }
            m_startupCommands.Clear();
        }

        internal void Execute(Common.CommandLine.CommandLine command)
        {
            if (command.IsShowWindowCommand)
            {
                m_app.Popup();
            }
        }

        public void SetCommandLineLicenseKey(Common.CommandLine.CommandLine command)
        {
            CommandLineLicenseKey = command.Value;
        }

        public void AddStartupCommand(Common.CommandLine.CommandLine command)
        {
            m_startupCommands.Add(command);
        }

        public bool IsRunningPortableVersion() { return false; }

        public RegistryBaseKey GetToWrite64() { return RegistryBaseKey.CurrentUser; }

        public string ProductName() { return Resources.IDS_DS_PRIRITIA_DESKTOP_SEARCH; }

        public void UpdateAppResourcesEvent() { }

        public void RemoveFromIndexDisabledPlugins() { }

        public void StartMainWindowMinimized()
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Saves the configuration through the app's validator when asked, then releases it.
        /// </summary>
        public Task AppExitAsync(bool saveConfig)
        {
            if (saveConfig && m_configManager != null)
            {
                m_app.ConfigSaveValidator.SaveWithRetryExitMessage();
            }
            m_configManager?.Dispose();
            m_configManager = null;
            return Task.CompletedTask;
        }

        public void AppSessionEnding(string reason)
        {
            Logger.AddLogMessage(Logger.Level.INFO, "Session ending: " + reason);
        }

        public void PauseIndexingBeforeShutdown() { }
    }

    public class ConfigVersion
    {
        public ApplicationConfiguration Configuration { get; } = new ApplicationConfiguration();
    }

    public class ApplicationConfiguration
    {
        public bool IsApplicationSetAsHidpiAware { get; set; }
    }

    /// <summary>
    /// App services: exit with a code, and message boxes.
    /// </summary>
    public class CdsAppServices : IAppServices, IAppViewModelServices
    {
        public void PerformIndexMovingWindowExecute(ConfigurationLocator configurationLocator)
        {
            Logger.AddLogMessage(Logger.Level.INFO, "Moving the index is not part of this build.");
        }

        public void Exit(ExitCodes exitCode, bool fWarmExit)
        {
            ShutdownManager.Shutdown(this, exitCode, fWarmExit);
        }

        public ICustomMessageBox NewLegacyMessageBox() { return new LegacyMessageBox(); }
    }

    /// <summary>
    /// A WPF message box; Retry is its OK button, Cancel or Exit its Cancel button.
    /// </summary>
    public class LegacyMessageBox : ICustomMessageBox
    {
        public CustomMessageBoxResult Show(string text, string title, CustomMessageBoxButton buttons, MessageBoxImage image)
        {
            var retry = buttons == CustomMessageBoxButton.RetryCancel || buttons == CustomMessageBoxButton.RetryExitSecond;
            var shown = buttons == CustomMessageBoxButton.YESNO ? MessageBoxButton.YesNo : retry ? MessageBoxButton.OKCancel : MessageBoxButton.OK;
            switch (MessageBox.Show(text, title, shown, image))
            {
            case MessageBoxResult.Yes: return CustomMessageBoxResult.YES;
            case MessageBoxResult.No: return CustomMessageBoxResult.NO;
            case MessageBoxResult.OK: return retry ? CustomMessageBoxResult.Retry : CustomMessageBoxResult.OK;
            default: return buttons == CustomMessageBoxButton.RetryExitSecond ? CustomMessageBoxResult.Exit : CustomMessageBoxResult.Cancel;
            }
        }
    }

    /// <summary>
    /// Ends the application with the given exit code.
    /// </summary>
    public static class ShutdownManager
    {
        public static void Shutdown(IAppServices appServices, ExitCodes exitCode, bool fWarmExit = false)
        {
            Logger.AddLogMessage(Logger.Level.INFO, "Shutting down: " + exitCode);
            if (Application.Current != null && Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Shutdown((int)exitCode);
            }
            else
            {
                Environment.Exit((int)exitCode);
            }
        }
    }

    public static class Services
    {
        public static bool JoinedDomains()
        {
            return !string.Equals(Environment.UserDomainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class ConstantsCds
    {
        public const string RootDirectoryName = "Priritia Desktop Search";
        public const string ProfileVersion = "4.0";
        public const string GpoProfileVersion = "4.0 GPO";
        public const int DefaultAdvertisingTimeStamp = 0;
    }

    public static class StringExtensions
    {
        public static string SubParams(this string text, params object[] parameters)
        {
            return string.Format(text, parameters);
        }
    }
}
