// The interfaces and enums that the desktop search app and its parts share.
using System;
using System.Windows;
using Priritia.Common.Configuration;
using Priritia.DesktopSearch.Controller.AppServices;
using Priritia.DesktopSearch.Controller.Configuration;
using Priritia.DesktopSearch.View;

namespace Priritia.DesktopSearch.Controller.Interfaces
{
    /// <summary>
    /// What the application core asks of the application.
    /// </summary>
    public interface IDesktopSearchApp
    {
        IModalDisplayer ModalDisplayer { get; }
        IConfigSaveValidator ConfigSaveValidator { get; }
        IIndexAccessExceptionHandler GetIndexAccessExceptionHandler();
        void CheckMustRebootFlag();
        void ShowSplashScreen();
        void HideSplashScreen();
        void DisplaySplashScreenMessage(Func<string> messageAction);
        void InitializeAppResources();
        void SetMainWindowView(IView view);
        void ShowMainWindow();
        void Popup();
    }

    public interface IIndexAccessShutdownManagerParent { }

    public interface IIndexAccessExceptionHandler { }

    public interface IConfigSaveValidator
    {
        void SaveWithRetryCancelMessage(Action copyOptionStateToConfig);
        void SaveWithRetryExitMessage();
    }

    public enum ExitCodes
    {
        Success = 0,
        AlreadyRunning,
        DBError,
        ConfigurationError,
        RestartNextBoot,
        CannotSaveConfig
    }
}

namespace Priritia.DesktopSearch.Controller.AppServices
{
    public interface IAppServices
    {
        void PerformIndexMovingWindowExecute(ConfigurationLocator configurationLocator);
        void Exit(Interfaces.ExitCodes exitCode, bool fWarmExit);
    }

    public interface IAppViewModelServices
    {
        ICustomMessageBox NewLegacyMessageBox();
    }

    public interface ICustomMessageBox
    {
        CustomMessageBoxResult Show(string text, string title, CustomMessageBoxButton buttons, MessageBoxImage image);
    }

    public enum CustomMessageBoxButton { OK, YESNO, RetryCancel, RetryExitSecond }

    public enum CustomMessageBoxResult { None, OK, YES, NO, Retry, Cancel, Exit }
}

namespace Priritia.DesktopSearch.Controller.Configuration
{
    /// <summary>
    /// Where an index and its configuration are to be moved; carries nothing the app reads.
    /// </summary>
    public class ConfigurationLocator { }
}

namespace Priritia.DesktopSearch.Controller.CommandLine
{
    public interface ICommandLineProvider
    {
        /// <summary>
        /// Carries out a command line that another instance forwarded.
        /// </summary>
        void ExecuteCommand(string argument);
    }
}

namespace Priritia.DesktopSearch.View
{
    public interface IView { }

    public interface IModalDisplayer { }
}

namespace Priritia.DesktopSearch.ViewModel.Interfaces.MainWindow
{
    public interface IMainWindowView : View.IView { }
}

namespace Priritia.Common.Configuration
{
    public interface IConfigManagerParent { }

    public interface IConfigManager : IDisposable
    {
        UserConfiguration User { get; }
        string LogsDirectory { get; }
        void Load();
        bool Save(bool isCancellable);
        /// <summary>
        /// Changes made inside the returned scope are saved when it is disposed.
        /// </summary>
        IDisposable Transaction();
    }

    public class UserConfiguration
    {
        public InstallerConfiguration Installer { get; set; } = new InstallerConfiguration();
    }

    public class InstallerConfiguration
    {
        /// <summary>
        /// UTC ticks of an installation that needs a reboot; 0 when none does.
        /// </summary>
        public long MustRebootInstallationDate { get; set; }
    }
}

namespace Priritia.Common.Library.System.Proxy
{
    public interface IProxyManager { }
}

namespace Priritia.Common.Library.System.Registry
{
    public interface IRegistryManager : IDisposable { }
}
