/*
 * Constant message texts for startup, loading and saving the configuration. Texts with a
 * placeholder are filled through string.Format, for example by the SubParams extension, with the
 * product name or a file path.
 */
namespace Priritia.DesktopSearch.Controller.Localization
{
    /// <summary>
    /// Startup and configuration texts; {0} is the product name.
    /// </summary>
    public static class UI
    {
        public const string Startup_UpgradeWarningMessage = "Your configuration from an earlier version was copied to this version. The application has been restarted.";
        public const string Startup_ApplicationRestarted = "Application restarted";
        /// <summary>
        /// Filled with the product name, this reads "Priritia Desktop Search cannot read or write
        /// its settings…", since the placeholder opens the sentence.
        /// </summary>
        public const string Config_Error_NoSystemAccess = "{0} cannot read or write its settings in the registry. Ask your administrator for access.";
        public const string Config_Error_Title = "Configuration error";
        public const string Config_Load_Default_msg = "The configuration of {0} cannot be read. Do you want to start with the default configuration?";
        public const string Config_Load_Default_Title = "Configuration";
        public const string Startup_MustRebootMessage = "{0} was installed after the last restart of Windows. Restart your computer before you use it.";
        public const string Startup_MustRebootTitle = "Restart required";
    }
}

namespace Priritia.DesktopSearch.Controller
{
    /// <summary>
    /// Configuration save texts; {0} is the configuration file's path.
    /// </summary>
    public static class Resources
    {
        public const string ERROR_DS_CAN_NOT_SAVE_CONFIGURATION = "The configuration could not be saved to {0}. Retry?";
        /// <summary>
        /// The text differs from the one above in its choices: that one asks only whether to retry,
        /// this one also offers exiting without saving.
        /// </summary>
        public const string CAN_NOT_SAVE_CONFIGURATION_RETRY_EXIT = "The configuration could not be saved to {0}. Retry, or exit without saving?";
        /// <summary>
        /// Same text as BrandingInfo.ProductName; Cds.ProductName returns this constant.
        /// </summary>
        public const string IDS_DS_PRIRITIA_DESKTOP_SEARCH = "Priritia Desktop Search";
    }
}
