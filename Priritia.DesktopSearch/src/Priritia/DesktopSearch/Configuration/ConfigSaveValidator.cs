/*
 * Saves the configuration through the config manager and, when a save fails, keeps asking the user
 * whether to retry. Two entry points share one message helper. One offers Retry or Cancel and
 * reapplies the option state before each retry. The other offers Retry or Exit and shuts the
 * application down if the user stops retrying. Both loop until a save succeeds or the user picks
 * anything other than Retry.
 */
using Priritia.Common.Configuration;
using Priritia.DesktopSearch.Controller;
using Priritia.DesktopSearch.Controller.AppServices;
using Priritia.DesktopSearch.Controller.Interfaces;
using System;
using System.Windows;

namespace Priritia.DesktopSearch.Configuration
{
    public class ConfigSaveValidator : IConfigSaveValidator
    {
        private readonly IAppServices m_appServices;
        private readonly IConfigManager m_configManager;
        private readonly Func<Window> m_window;

        public ConfigSaveValidator(IAppServices appServices, IConfigManager configManager, Func<Window> window)
        {
            m_appServices = appServices;
            m_configManager = configManager;
            m_window = window;
        }

        /// <summary>
        /// A successful save ends the loop at once. Otherwise only a Retry answer leads to another
        /// attempt, and the callback runs before it. Cancel returns with the configuration still
        /// unsaved, and the application does not exit.
        /// </summary>
        public void SaveWithRetryCancelMessage(Action copyOptionStateToConfig)
        {
            while (true)
            {
                if (m_configManager.Save(true))
                {
                    break;
                }
                if (SaveFailedRetryCancel(m_window) != CustomMessageBoxResult.Retry)
                {
                    break;
                }

                // Reapply the current option state before trying to save again.
                copyOptionStateToConfig();
            }
        }

        public void SaveWithRetryExitMessage()
        {
            // saved carries the last result out of the loop, so the check below can tell whether
            // the loop ended on success or on the user's choice.
            var saved = false;
            while (true)
            {
                saved = m_configManager.Save(false);
                if (saved)
                {
                    break;
                }
                if (SaveFailedRetryExit(m_window) != CustomMessageBoxResult.Retry)
                {
                    break;
                }
            }
            
            if (!saved)
            {
                // Reached only when the latest save failed and the user did not choose Retry.
                m_appServices.Exit(ExitCodes.CannotSaveConfig, fWarmExit: true);
            }           
        }

        private CustomMessageBoxResult SaveFailedRetryCancel(Func<Window> window)
        {
            return SaveFailedMessage(window, Resources.ERROR_DS_CAN_NOT_SAVE_CONFIGURATION, CustomMessageBoxButton.RetryCancel);
        }        

        private CustomMessageBoxResult SaveFailedRetryExit(Func<Window> window)
        {
            return SaveFailedMessage(window, Resources.CAN_NOT_SAVE_CONFIGURATION_RETRY_EXIT, CustomMessageBoxButton.RetryExitSecond);
        }

        private CustomMessageBoxResult SaveFailedMessage(Func<Window> window, string message, CustomMessageBoxButton buttons)
        {
            // The configuration file path is substituted into the message text, and the box shows
            // the given buttons with an exclamation icon. The cast requires the app services
            // object to also implement IAppViewModelServices; otherwise it throws
            // InvalidCastException.
            return ((IAppViewModelServices)m_appServices).NewLegacyMessageBox().Show(message.SubParams(ConfigurationServicesFactory.NewConfigFile().Path), Resources.IDS_DS_PRIRITIA_DESKTOP_SEARCH, buttons, MessageBoxImage.Exclamation);
        }
    }
}
