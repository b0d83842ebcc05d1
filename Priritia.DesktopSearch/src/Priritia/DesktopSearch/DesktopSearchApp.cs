using Priritia.Common.Configuration;
using Priritia.Common.Configuration.Exceptions;
using Priritia.Common.Configuration.Gpo;
using Priritia.Common.Library.Diagnostic;
using Priritia.Common.Library.Exception;
using Priritia.Common.Library.FileSystem;
using Priritia.Common.Library.i18N;
using Priritia.Common.Library.Native;
using Priritia.Common.Library.System.Diagnostics;
using Priritia.Common.Library.System.Proxy;
using Priritia.Common.Library.System.Registry;
using Priritia.Common.Library.System.Threading;
using Priritia.Common.Logging;
using Priritia.Common.Logging.DiagnosticLogging;
using Priritia.Common.Logging.MemoryLogging;
using Priritia.Common.Setting;
using Priritia.Common.SharedLibrary.System.File;
using Priritia.Common.SharedLibrary.System.Graphic;
using Priritia.Common.SharedLibrary.System.Registry;
using Priritia.Common.SharedLibrary.SystemInfo;
using Priritia.DesktopSearch.Branding.Themes.Versioning;
using Priritia.DesktopSearch.Common.CommandLine;
using Priritia.DesktopSearch.Common.Logging;
using Priritia.DesktopSearch.Configuration;
using Priritia.DesktopSearch.Controller;
using Priritia.DesktopSearch.Controller.AppServices;
using Priritia.DesktopSearch.Controller.AppServices.CommandLine;
using Priritia.DesktopSearch.Controller.AppServices.CommandLine.Rpc;
using Priritia.DesktopSearch.Controller.CommandLine;
using Priritia.DesktopSearch.Controller.Configuration;
using Priritia.DesktopSearch.Controller.Interfaces;
using Priritia.DesktopSearch.View;
using Priritia.DesktopSearch.View.Initializing;
using Priritia.DesktopSearch.View.Proxy;
using Priritia.DesktopSearch.View.ReportHandler;
using Priritia.DesktopSearch.ViewModel.Interfaces.MainWindow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Exception = System.Exception;
using SplashScreen = Priritia.DesktopSearch.View.Initializing.SplashScreen;

namespace Priritia.DesktopSearch
{
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "WPF Entry Point - Dispose() would not get called. Release your stuff in AppExit()" )]
	public sealed partial class DesktopSearchApp : Application, IDesktopSearchApp, IIndexAccessShutdownManagerParent, IConfigManagerParent
	{
		#region Fields

		private static readonly MemoryLogger MemLog = DebugGlobals.MemLog;

		private Mutex m_mutex;
		private bool m_isANewMutex;

		private CrashHandlerView m_crashHandler;

		private static readonly object ResourcesInitializationLock = new object();
		private int m_handlingException;
		private static ProxyManager s_proxyManager;

		private bool m_isAppExit;
		private bool m_isAppSessionEnding;

		private ConfigSaveValidator m_configSaveValidator;

		private IndexAccessShutdownManager m_indexAccessShutdownManager;

		private bool m_appResourcesInitialized;

		private static readonly TimeSpan FinalizeAppTimeout = TimeSpan.FromSeconds(60);

		#endregion

		#region Properties

		public Cds Cds { get; private set; }
		public ICommandLineProvider CommandLineProvider { get; private set; }

		private CommandLineService CommandLineService { get; set; }

		// The GpoRegistryManager must be kept alive for the entire application
		// lifetime so that registered observers are still active when GPO
		// values change after a refresh request.
		private IRegistryManager GpoRegistryManager { get; set; }

		public IProxyManager ProxyManager
		{
			get
			{
				if( s_proxyManager == null )
				{
					s_proxyManager = new ProxyManager( AppServices );
					ThreadExecution.ExecuteInMainThreadSynchronously( () => s_proxyManager.SetOwner(Current.Windows.OfType<Window>().FirstOrDefault()) );	//	Temporary fix
				}

				return s_proxyManager;
			}
		}

		public IndexAccessShutdownManager IndexAccessShutdownManager
		{
			get
			{
				if( m_indexAccessShutdownManager == null )
				{
					m_indexAccessShutdownManager = new IndexAccessShutdownManager( AppServices, ConfigManager );
					m_indexAccessShutdownManager.SetParent( this );
				}

				return m_indexAccessShutdownManager;
			}
		}

		public IConfigSaveValidator ConfigSaveValidator => m_configSaveValidator ??= new ConfigSaveValidator(AppServices, ConfigManager, () => MainWindow);

		public IConfigManager ConfigManager { get; private set; }

		public bool IsFirstInstance { get; private set; }

		public IAppServices AppServices => Cds?.AppServices;

		private static string ProfilePath => ProfileLocation.GetPath( ConstantsCds.RootDirectoryName, ConstantsCds.ProfileVersion );

		private static string GpoProfilePath => ProfileLocation.GetPath( ConstantsCds.RootDirectoryName, ConstantsCds.GpoProfileVersion );

		private bool CreateANewMutexIfDoesNotExists
		{
			get
			{
				if( m_mutex != null )
				{
					return m_isANewMutex;
				}

				// Check if there was already an instance of CDS running
				m_mutex = new Mutex( false, string.Format( CultureInfo.InvariantCulture, @"Local\{0}", "A5BA3D1B-B980-4931-9531-B648CF86A487" ), out m_isANewMutex );

				return m_isANewMutex;
			}
		}

		IModalDisplayer IDesktopSearchApp.ModalDisplayer => MainWindowView as IModalDisplayer ?? new ModalWindow();

		public int DefaultAdvertisingTimeStamp => ConstantsCds.DefaultAdvertisingTimeStamp;

		private IMainWindowView MainWindowView { get; set; }

		private SplashScreen SplashScreen { get; set; }

		#endregion

		#region Methods

		private static void SetThreadAffinityHack()
		{
			// See bug 35136
			// This will force the application to use one core only (making the UI respond normaly, even when the garbage collector is running).
			// Overhead is minimal (in the magnitude of 2% CPU), as threads do sometimes move from one core to the other, forcing some cache garbage/rebuilding.

			var processAffinityMask = UIntPtr.Zero;
			var systemAffinityMask = UIntPtr.Zero;

			if( !SafeNativeMethods.GetProcessAffinityMask( SafeNativeMethods.GetCurrentProcess(), ref processAffinityMask, ref systemAffinityMask ) )
			{
				return;
			}

			for( var t = 0 ; t < IntPtr.Size * 8 ; t++ )
			{
				var t_processAffinityMask = new UIntPtr( 1u << t );

				if( (processAffinityMask.ToUInt64() ^ t_processAffinityMask.ToUInt64()) != 0 )
				{
					// Affinity mask contains other threads

					if( SafeNativeMethods.SetThreadAffinityMask( SafeNativeMethods.GetCurrentThread(), t_processAffinityMask ) != UIntPtr.Zero )
					{
						return;
					}

					Marshal.GetLastWin32Error();
				}
			}
		}

		private async void AppStartupAsync(object sender, StartupEventArgs arguments)
		{
			Cds = new Cds( this, new OutlookInfo() );

			InitializeLoggingAndProfiler();

			MemLog.Info( "Rename current thread to 'Main Thread'" );
			ThreadExtension.SetAFriendlyName( " Main Thread" );
			MemLog.Info( "Change ProcessRenderMode to SoftwareOnly" );
			RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
			MemLog.Info( "Change DesiredFrameRate to 24" );
			Timeline.DesiredFrameRateProperty.OverrideMetadata( typeof( Timeline ), new FrameworkPropertyMetadata { DefaultValue = 24 } );

			MemLog.Info( "ApplyUpgradeToCurrentCds" );
			ApplyUpgradeToCurrentCds();

			MemLog.Info( "ApplyPreConfigurationLevel" );
			ApplyPreConfigurationLevel();

			MemLog.Info( "PerformPreStartupActions" );
			Cds.PerformPreStartupActions();

			IsFirstInstance = CreateANewMutexIfDoesNotExists;

			MemLog.Info( "Initialize CommandLineProvider" );
			CommandLineProvider = new CommandLineProvider( Cds );
			CommandLineService = new CommandLineService( MemLog, AppServices, CommandLineProvider );
			MemLog.Info( "HandleCommandLineArguments" );
			HandleCommandLineArguments( arguments );

			if( IsFirstInstance )
			{
				MemLog.Info( "FirstInstance" );

				// Allow other instances to send command lines
				MemLog.Info( "InitializeCommandLineService" );
				Cds.PerformInitializeCommandLineService( CommandLineService );

				MemLog.Info( "LoadConfiguration" );
				ConfigManager = InitializeConfiguration();
				if ( Cds.CurrentConfigVersion.Configuration.IsApplicationSetAsHidpiAware )
				{
					MemLog.Info( "Change ProcessRenderMode to Default" );
					RenderOptions.ProcessRenderMode = RenderMode.Default;
				}

				StartupProfiler.Add( "SetSecurityProtocol" );
				if( Enum.TryParse( SetupSettings.FromConfigFile().ReadEntry( "SecurityProtocol" ), out SecurityProtocolType type ) )
					ServicePointManager.SecurityProtocol = type;

				StartupProfiler.Add( "AppStartupAsync" );

				// No more await statements after this point and application startup is finished
				await Cds.AppStartupAsync( ConfigManager );
				return;
			}
			else if( !Cds.IsStartMinimized )
			{
				MemLog.Info( "ShowOnTop" );
				HandleCommandLineArguments( new List<string> { "/showwindow" } );
			}

			// Another instance of the app is already running & notifying the 1st instance is done: Shutdown
			StartupProfiler.Add( "Not FirstInstance: Shutdown" );
			ShutdownManager.Shutdown( AppServices, ExitCodes.AlreadyRunning );
		}

		private void ApplyUpgradeToCurrentCds()
		{
			StartupProfiler.Add( "UpgradeConfigFileToCurrentCdsConfig" );
			UpgraderCdsv4Tov40.UpgradeConfigFileToCurrentCdsConfig( ProfilePath, ConstantsCds.ProfileVersion );

			StartupProfiler.Add( "CopyCDS4ConfigToCurrentDirectory" );
			if( UpgraderCdsv4Tov40.CopyCDS4ConfigToCurrentDirectory(ProfilePath, ConstantsCds.ProfileVersion, out bool backupWasDone ))
			{
				if( backupWasDone )
				{
					StartupProfiler.Add( "ApplyUpgradeToCurrentCds.ShowUpgradeWarningDialogMessage" );
					MessageBox.Show( Priritia.DesktopSearch.Controller.Localization.UI.Startup_UpgradeWarningMessage, Priritia.DesktopSearch.Controller.Localization.UI.Startup_ApplicationRestarted, MessageBoxButton.OK, MessageBoxImage.Exclamation );
				}
			}
		}

		private static void ApplyPreConfigurationLevel()
		{
			UpgraderToNextVersion.ApplyPreConfigurationLevel( ProfilePath, ConstantsCds.ProfileVersion );
		}

		#region Logging

		private void InitializeLoggingAndProfiler()
		{
			StartupProfiler.Start();

			StartupProfiler.Add( "**** START ****" );

			AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
			TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;
			
			SetThreadAffinityHack();

			DebugGlobals.InitMemoryLogging( ProfilePath );

			GdiResourceMonitor.Start( 60 );

			MemLog.Info( "Application started" );
		}

		#endregion


		#region Command Line

		private void HandleCommandLineArguments( StartupEventArgs arguments )
		{
			HandleCommandLineArguments( arguments.Args.ToList() );
		}
		

		private void HandleCommandLineArguments( IEnumerable<string> arguments )
		{
			foreach( var argument in arguments )
			{
				try
				{
					var cmd = new Common.CommandLine.CommandLine( argument );

					// Only continue if the command is safe
					if( cmd.CheckSecretHash() != 0 )
					{
						continue;
					}

					if( cmd.IsBackgroundCommand )
					{
						Cds.IsStartMinimized = true;
					}

					if( !IsFirstInstance )
					{
						if( !CommandLineService.MayInitializeCommandLineConnection() )
						{
							MemLog.Warn( @"Unable to pass command line to main instance. Communication error.");
						}
						else
						{
							CommandLineService.ParseCommand( argument );
						}
					}
					else if( cmd.IsSerialCommand )
					{
						// handle serial number
						Cds.SetCommandLineLicenseKey( cmd );
					}
					else
					{
						// handle application state commands
						Cds.AddStartupCommand( cmd );
					}
				}
				catch( InvalidCommandException ex )
				{
					ex.Handle( Logger.Level.FATAL, @"Invalid command: " + argument );
				}
				catch( TimeoutException ex )
				{
					ex.Handle( Logger.Level.WARN, "Error occur in command line execution: " + argument );
				}
				catch( CommunicationException ex )
				{
					// Just to handle communication crash from C++ to C#
					// DotNet bug: https://connect.microsoft.com/VisualStudio/feedback/details/550620/domain-exception-unhandled-without-trycatch
					( ex.InnerException ?? ex ).Handle( Logger.Level.WARN, "Error occur in command line execution: " + argument );
				}
				catch( PipeException ex )
				{
					// Just to handle communication crash from C++ to C#, can happens if main application is already closed
					( ex.InnerException ?? ex ).Handle( Logger.Level.WARN, "Error occur in command line execution: " + argument );
				}
			}
		}

		#endregion

		private IConfigManager InitializeConfiguration()
		{
			//  BaseKeys
			IRegistryManager currentUser;
			IRegistryManager localMachine;

			if( Cds.IsRunningPortableVersion() )
			{
				currentUser = new RegistryManager( Cds.GetToWrite64() );
				localMachine = new RegistryManager( Cds.GetToWrite64().CurrentLocalMachine64 );
			}
			else
			{
				currentUser = new RegistryManager( Priritia.Common.SharedLibrary.System.Registry.RegistryExtensions.GetCurrentUser32( RegistryManager.BaseKeys ) );
				localMachine = new RegistryManager( Cds.GetToWrite64().CurrentLocalMachine32 );
			}

			GpoRegistryManager = new GpoRegistryManager( currentUser, localMachine );

			var storageInfo = new StorageInfoFactory( ProfilePath, GpoProfilePath, "config.xml", TimeSpan.FromSeconds( 5 ), GpoRegistryManager, new FileWrapOverload() );
			var configManager = new ConfigManager( this, storageInfo, "en" );

			IConfigManager configManagerLoaded;

			try
			{
				try
				{
					Localize.Initialize( configManager );
				}
				catch( RegistryManagerException ex )
				{
					MemLog.Error( @"Unable to write to or read from 'registry hive'," + ex, ex );
					if( Priritia.DesktopSearch.Controller.Services.JoinedDomains() )
					{
						MemLog.Fatal( @"Computer is in a domain, application exiting." );
						ShowMessageForInvalidGpoAccess();
						ShutdownManager.Shutdown( AppServices, ExitCodes.DBError, true );
					}
				}

				configManager.Load();

				// Ensure configuration data is valid
				if( configManager.User == null )
				{
					// Load Default Config if user confirm
					configManagerLoaded = LoadDefaultConfigurationAndAdviseUser( configManager );
				}
				else
				{
					configManagerLoaded = configManager;
				}
			}
			catch( ConfigurationParsingException ex )
			{
				ex.Handle( Logger.Level.INFO );

				// Recover from the error
				configManagerLoaded = LoadDefaultConfigurationAndAdviseUser( configManager );
			}

			return configManagerLoaded;
		}

		private void ShowMessageForInvalidGpoAccess()
		{
			( (IAppViewModelServices) AppServices ).NewLegacyMessageBox().Show(
				string.Format( Priritia.DesktopSearch.Controller.Localization.UI.Config_Error_NoSystemAccess, Cds.ProductName() ),
				Priritia.DesktopSearch.Controller.Localization.UI.Config_Error_Title,
				CustomMessageBoxButton.OK,
				MessageBoxImage.Hand
			);
		}

		private IConfigManager LoadDefaultConfigurationAndAdviseUser( IConfigManager configManager )
		{
			var userChoice = ( (IAppViewModelServices) AppServices ).NewLegacyMessageBox().Show(
				string.Format( Priritia.DesktopSearch.Controller.Localization.UI.Config_Load_Default_msg, Cds.ProductName() ),
				Priritia.DesktopSearch.Controller.Localization.UI.Config_Load_Default_Title,
				CustomMessageBoxButton.YESNO,
				MessageBoxImage.Exclamation
			);

			try
			{
				if( userChoice == CustomMessageBoxResult.YES )
				{
					// Clean up the previous configuration file and proceed with default configuration
					Priritia.Common.Configuration.ConfigManager.Cleanup( configManager );

					return InitializeConfiguration();
				}
				else
				{
					// Quits Application
					ShutdownManager.Shutdown( AppServices, ExitCodes.ConfigurationError, true );
					return null;
				}
			}
			catch( Exception ex )
			{
				MemLog.Error( @"Configuration cleanup failed.", ex );
				throw new ConfigurationErrorsException( "Configuration cleanup failed.", ex );
			}
		}

		public void InitializeAppResources()
		{
			lock( ResourcesInitializationLock )
			{
				if (m_appResourcesInitialized)
					return;

				try
				{
					var versionResourceDictionary = new VersionResourceDictionary();
					Resources.MergedDictionaries.Add( versionResourceDictionary );
					m_appResourcesInitialized = true;
				}
				catch( Exception exception )
				{
					exception.Handle( Logger.Level.FATAL );
				}

				Cds.UpdateAppResourcesEvent();
			}
		}

		IIndexAccessExceptionHandler IDesktopSearchApp.GetIndexAccessExceptionHandler()
		{
			return IndexAccessShutdownManager;
		}

		public Window GetWindow()
		{
			return MainWindow;
		}

		public void PerformIndexMovingWindowExecute( ConfigurationLocator configurationLocator )
		{
			AppServices.PerformIndexMovingWindowExecute( configurationLocator );
		}

		public void RemoveFromIndexDisabledPlugins()
		{
			Cds.RemoveFromIndexDisabledPlugins();
		}

		public void Popup()
		{
			if( ComponentDispatcher.IsThreadModal )
			{
				foreach( var window in Current.Windows )
				{
					if( !( window is Priritia.DesktopSearch.View.Main.MainWindow ) )
					{
						( window as Window ).Activate();
						return;
					}
				}
			}

			var mainWindow = Current.MainWindow as Priritia.DesktopSearch.View.Main.MainWindow;
			if( mainWindow != null )
			{
				mainWindow.ShowOnTop();
				return;
			}

			Current.MainWindow?.BringToTop();
		}

		void IDesktopSearchApp.CheckMustRebootFlag()
		{
			DateTime mustRebootDate;

			if( ConfigManager?.User?.Installer == null
				|| ConfigManager.User.Installer.MustRebootInstallationDate <= 0 )
			{
				return; // No flag, no shutdown time travel, no reboot
			}
			else if( WindowsSession.GetLastRebootUtcTime() is var lastRebootUtcTime
				&& DateTime.Compare( lastRebootUtcTime, mustRebootDate = new DateTime( ConfigManager.User.Installer.MustRebootInstallationDate, DateTimeKind.Utc ) ) > 0 )
			{
				// CDS has been installed prior to last reboot => Reset reboot flag
				using( ConfigManager.Transaction() )
				{
					ConfigManager.User.Installer.MustRebootInstallationDate = 0;
				}
			}
			else
			{
				// CDS has been installed after the last reboot => Message and close application
				MessageBox.Show( string.Format( Priritia.DesktopSearch.Controller.Localization.UI.Startup_MustRebootMessage, Cds.ProductName() ), Priritia.DesktopSearch.Controller.Localization.UI.Startup_MustRebootTitle, MessageBoxButton.OK );
				try
				{
					ShutdownManager.Shutdown( AppServices, ExitCodes.RestartNextBoot, true );
				}
				catch( NullReferenceException ex )
				{
					ex.Handle( Logger.Level.FATAL, "Invalid dll detected when calling ShutdownManager.Shutdown" );
				}
			}
		}

		public void ShowSplashScreen()
		{
			SplashScreen = new SplashScreen( AppServices );
			SystemInitializerLogging.SetSplashScreen( SplashScreen );

			SplashScreen.Show();
		}

		public void HideSplashScreen()
		{
			// Stop reporting splash messages from background threads (e.g.
			// indexing) before tearing down the splash WPF window. Without
			// this, MainExtension may still hold a reference to the splash
			// and re-show it through its Dispatcher.InvokeAsync queue after
			// we have already triggered shutdown - the chrome window flashes
			// halfway through application exit.
			Priritia.DesktopSearch.Common.Logging.SystemInitializerLogging.SetSplashScreen( null );

			SplashScreen?.Dispose();
			SplashScreen = null;
		}

		public void DisplaySplashScreenMessage(Func<string> messageAction)
		{
			SplashScreen?.DisplaySplashScreenMessage(messageAction);
		}

		private void AppExit( object sender, ExitEventArgs e )
		{
			// Only clean up resources from Windows and WPF
			if( m_isAppExit )
				return;
			// Shutdown has been asked to the application from AppSessionEnding.
			// For that reason, modal appears and some dialogs might show.
			//  - Application exit message shouldn't show again
			if( m_isAppSessionEnding )
				return;

			m_isAppExit = true;

			#if DEBUG
				MemoryBenchmark.CheckLeaks();
			#endif

			PumpDispatcherUntilComplete(FinalizeAppAsync(true), FinalizeAppTimeout);
		}

		private static void PumpDispatcherUntilComplete( Task task, TimeSpan timeout )
		{
			if( !task.IsCompleted )
			{
				// Pump the WPF dispatcher queue until either FinalizeAppAsync or the timeout completes.
				var frame = new DispatcherFrame();
				Task.WhenAny( task, Task.Delay( timeout ) ).ContinueWith( _ =>
				{
					if( !task.IsCompleted )
					{
						MemLog.Warn( string.Format( @"{0} did not complete within {1}; proceeding with application shutdown anyway.", nameof( FinalizeAppAsync ), timeout ) );
					}
					frame.Continue = false;
				}, TaskScheduler.FromCurrentSynchronizationContext() );
				Dispatcher.PushFrame( frame );
			}

			// Re-throw synchronous exceptions from FinalizeAppAsync.
			if( task.IsFaulted )
				task.GetAwaiter().GetResult();
		}

		private async Task FinalizeAppAsync( bool saveConfig )
		{
			MemLog.Info( "Application exiting" );

			// Dispose 'CommandLineService' and set to null to free memory
			CommandLineService?.Dispose();
			CommandLineService = null;

			SystemInitializerLogging.SetSplashScreen( null );
			SplashScreen?.Dispose();
			SplashScreen = null;

			// Exit 'cds'
			if( Cds != null )
			{
				await Cds.AppExitAsync( saveConfig );
				Cds = null;
				// ConfigManager should already have been disposed in Cds.AppExitAsync
			}

			// Dispose local references of ConfigurationManager. Avoid dispose twice and detach the file watcher before Cds is Disposed
			ConfigManager?.Dispose();
			ConfigManager = null;

			// Must be disposed after ConfigManager: GpoConfigObserver.Dispose
			// unregisters from GpoRegistryManager and may produce a file log entry.
			GpoRegistryManager?.Dispose();
			GpoRegistryManager = null;

			TaskScheduler.UnobservedTaskException -= TaskSchedulerUnobservedTaskException;
			AppDomain.CurrentDomain.UnhandledException -= CurrentDomainUnhandledException;
			DebugGlobals.MemLog.Info("************Application is terminated *******************");
		}

		void IDesktopSearchApp.SetMainWindowView( IView view )
		{
			MainWindowView = view as IMainWindowView;
		}

		void IDesktopSearchApp.ShowMainWindow()
		{
			try
			{
				if( MainWindow == null )
				{
					MemLog.Info("MainWindow view force initialize");
					try
					{
						MainWindow = MainWindowView as Window;
					}
					catch( Exception ex )
					{
						ex.Handle( Logger.Level.WARN, @"Could not set MainWindow." );
					}

					if( MainWindow == null )
					{
						// Shutdown Manager can't be used "as usual" because main window is not ready.
						MemLog.Error(@"MainWindow is null. Could not start application.");
						ShutdownManager.Shutdown( AppServices, ExitCodes.DBError );
						return;
					}
				}

				if( Cds.IsStartMinimized )
				{
					// The desktop start up should take care about shutting down the application if it is disabled (Vista / Windows 7 RC).
					Cds.StartMainWindowMinimized();
				}
			}
            finally
            {
				MemLog.Info( "**** STOP ****" );
 
				StartupProfiler.Stop();
			}

			MainWindow.Show();
		}

		private void AppSessionEnding( object sender, SessionEndingCancelEventArgs e )
		{
			// Only clean up resources from Windows and WPF
			if( m_isAppSessionEnding )
				return;
			// Shutdown has been ask previously by the OS and gracefully shuted.
			// Proceed to clean the resources for application exit
			if( m_isAppExit )
				return;

			// Application is being shut down by Windows.
			m_isAppSessionEnding = true;
			Cds.AppSessionEnding(e.ReasonSessionEnding.ToString());

			#if DEBUG
				MemoryBenchmark.CheckLeaks();
			#endif

			PumpDispatcherUntilComplete(FinalizeAppAsync(false), FinalizeAppTimeout);
		}

		public void HandleException( Exception exception, string callerName )
		{
			if( Interlocked.CompareExchange( ref m_handlingException, 1, 0 ) != 0 )
			{
				// already handling an exception, just log
				if( exception != null )
				{
					exception.Handle( Logger.Level.WARN, @"Additional unhandled exception during crash handling on " + callerName + @"." );
				}
				return;
			}

			if( exception != null )
			{
				exception.Handle( Logger.Level.WARN, @"Unhandled exception occurred on " + callerName + @"." );
			}

			MemLog?.MemoryFootprintSummary();

			try
			{
				if( ConfigManager != null && ConfigManager.LogsDirectory != null )
				{
					new CdsDiagnostic( ConfigManager.LogsDirectory, ConstantsCds.RootDirectoryName, ConstantsCds.ProfileVersion ).LogToFile();
				}
			}
			catch( Exception ex )
			{
				ex.Handle( Logger.Level.INFO );
			}

			try
			{
				Cds?.PauseIndexingBeforeShutdown();
			}
			catch( Exception ex )
			{
				ex.Handle( Logger.Level.INFO );
			}

			//make sure we don't display a window for errors that should be handled elsewhere'
			var win32Exception = exception as Win32Exception;

			// Error codes out-of-memory and contaminated filters are not supposed to get this far,
			// we decided to make an exception for these to send a report.
			var isOutOfMemory = win32Exception != null && win32Exception.NativeErrorCode == 1816; // ERROR_NOT_ENOUGH_QUOTA
			
			var isMemoryException = exception is OutOfMemoryException;
			
			if( !isOutOfMemory && !isMemoryException )
			{
				try
				{
                    m_crashHandler = new CrashHandlerView( this, exception, Cds, callerName );
					m_crashHandler.ShowDialog();
				}
				catch( Exception ex )
				{
					ex.Handle( Logger.Level.INFO );
				}
			}
			else
			{
				// Out of memory or memory corruption during a crash handler leads to
				// cascade: showing another WPF window requires memory we no longer have,
				// which fails, which calls HandleException again, which tries to open
				// another window -> the user sees half a dozen stacked error dialogs.
				// Skip the dialog: pause indexing happened earlier; normal shutdown below.
				MemLog?.Fatal(
					"Skipping crash dialog because the failure is resource exhaustion; creating another window would likely cascade.");
			}

			MemLog?.Fatal( @"Shutting down application" );
            ShutdownManager.Shutdown( AppServices, ExitCodes.DBError );
		}

		private void CurrentDomainUnhandledException( object sender, UnhandledExceptionEventArgs e )
		{
			((Action)(() => HandleException(e.ExceptionObject as Exception, "CurrentDomainUnhandledException")))
				.ExecuteInMainThread(Logger.Level.FATAL);
		}

		private void TaskSchedulerUnobservedTaskException( object sender, UnobservedTaskExceptionEventArgs e )
		{
			e.SetObserved();
			((Action)(() => HandleException(e.Exception, "TaskSchedulerUnobservedTaskException")))
				.ExecuteInMainThread(Logger.Level.FATAL);
		}

		private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			// WPF's DataGrid (4/5) throws a specific InvalidOperationException when
			// CommitNew is called while the collection view is in an inconsistent state, so
			// the op never runs and no user data is lost. Treat it as benign instead of
			// crashing the app out under the user.
			if( IsBenignDataGridCommitNew(e.Exception) )
			{
				e.Exception.Handle(Logger.Level.FATAL, "Ignoring known-benign WPF DataGrid CommitNew exception (click on a result row while the results view was changing).");
				e.Handled = true;
				return;
			}

			// Dead-key / diacritic composition (e.g. Windows-L, then á) UI trap: WPF's UndoManager
			// asserts against a condition it then retries via InputMethod.GetInputMethod, and
			// that second call throws. The composition glitch clears on its own; don't let it
			// take the app down.
			if( IsBenignUndoManagerReentrancy(e.Exception) )
			{
				e.Exception.Handle(Logger.Level.FATAL, "Ignoring known-benign WPF UndoManager reentrancy exception (e.g. dead-key/diacritic composition racing a keystroke).");
				e.Handled = true;
				return;
			}

			HandleException(e.Exception, "AppDispatcherUnhandledException");
			e.Handled = true;
		}

		private static bool IsBenignUndoManagerReentrancy(Exception exception)
			=> exception is InvalidOperationException
				&& exception.StackTrace?.Contains("MS.Internal.Documents.UndoManager.Reopen") == true;

		private static bool IsBenignDataGridCommitNew(Exception exception)
		{
			if( !(exception is InvalidOperationException) )
				return false;

			var stackTrace = exception.StackTrace;
			if( stackTrace == null )
				return false;

			// Raised from DataGrid.CommitRowItem while the results view is changing
			// (e.g. a click on a result row).
			return stackTrace.Contains( "System.Windows.Controls.ItemCollection.System.ComponentModel.IEditableCollectionView.CommitNew" )
				&& stackTrace.Contains( "System.Windows.Controls.DataGrid.CommitRowItem" );
		}

		#endregion
	}
}
