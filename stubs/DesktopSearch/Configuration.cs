// STAND-IN for the configuration manager, its storage and the registry and GPO managers: the
// configuration is one XML file in the profile folder; the registry and GPO managers hold nothing.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Priritia.Common.Configuration;
using Priritia.Common.Configuration.Exceptions;
using Priritia.Common.Library.FileSystem;
using Priritia.Common.Library.System.Registry;
using Priritia.Common.SharedLibrary.System.File;
using Priritia.DesktopSearch.Controller;

namespace Priritia.Common.Configuration
{
    public class StorageInfoFactory
    {
        public StorageInfoFactory(string profilePath, string gpoProfilePath, string fileName, TimeSpan timeout, IRegistryManager gpoRegistryManager, FileWrapOverload fileWrap)
        {
            ProfilePath = profilePath;
            ConfigFilePath = Path.Combine(profilePath, fileName);
        }

        public string ProfilePath { get; }

        public string ConfigFilePath { get; }
    }

    public class ConfigManager : IConfigManager
    {
        private readonly StorageInfoFactory m_storageInfo;

        public ConfigManager(IConfigManagerParent parent, StorageInfoFactory storageInfo, string language)
        {
            m_storageInfo = storageInfo;
            Language = language;
        }

        public string Language { get; }

        public UserConfiguration User { get; private set; }

        public string LogsDirectory => Path.Combine(m_storageInfo.ProfilePath, "Logs");

        /// <summary>
        /// Reads the file; a missing file gives the default configuration, a broken one throws
        /// ConfigurationParsingException.
        /// </summary>
        public void Load()
        {
            if (!File.Exists(m_storageInfo.ConfigFilePath))
            {
                User = new UserConfiguration();
                return;
            }
            try
            {
                using (var stream = File.OpenRead(m_storageInfo.ConfigFilePath))
                {
                    User = (UserConfiguration)new XmlSerializer(typeof(UserConfiguration)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException exception)
            {
                throw new ConfigurationParsingException("Cannot read " + m_storageInfo.ConfigFilePath, exception);
            }
        }

        /// <returns>false when the file cannot be written.</returns>
        public bool Save(bool isCancellable)
        {
            try
            {
                Directory.CreateDirectory(m_storageInfo.ProfilePath);
                using (var stream = File.Create(m_storageInfo.ConfigFilePath))
                {
                    new XmlSerializer(typeof(UserConfiguration)).Serialize(stream, User ?? new UserConfiguration());
                }
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        public IDisposable Transaction() { return new SaveOnDispose(this); }

        /// <summary>
        /// Deletes the configuration file, so the next load starts from the defaults.
        /// </summary>
        public static void Cleanup(IConfigManager configManager)
        {
            File.Delete(((ConfigManager)configManager).m_storageInfo.ConfigFilePath);
        }

        public void Dispose() { }

        private sealed class SaveOnDispose : IDisposable
        {
            private readonly ConfigManager m_manager;
            public SaveOnDispose(ConfigManager manager) { m_manager = manager; }
            public void Dispose() { m_manager.Save(false); }
        }
    }

    public class ConfigFile
    {
        public string Path { get; set; }
    }

    public static class ConfigurationServicesFactory
    {
        public static ConfigFile NewConfigFile()
        {
            return new ConfigFile { Path = System.IO.Path.Combine(ProfileLocation.GetPath(ConstantsCds.RootDirectoryName, ConstantsCds.ProfileVersion), "config.xml") };
        }
    }
}

namespace Priritia.Common.Configuration.Gpo
{
    public class GpoRegistryManager : IRegistryManager
    {
        public GpoRegistryManager(IRegistryManager currentUser, IRegistryManager localMachine) { }

        public void Dispose() { }
    }
}

namespace Priritia.Common.Library.FileSystem
{
    public class FileWrapOverload { }
}

namespace Priritia.Common.Library.i18N
{
    public static class Localize
    {
        /// <summary>
        /// Sets the user interface culture to the configuration's language.
        /// </summary>
        public static void Initialize(ConfigManager configManager)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(configManager.Language);
        }
    }
}

namespace Priritia.Common.Library.System.Registry
{
    /// <summary>
    /// A registry root and view, by name.
    /// </summary>
    public class RegistryBaseKey
    {
        public static readonly RegistryBaseKey CurrentUser = new RegistryBaseKey("HKCU");

        public RegistryBaseKey(string name) { Name = name; }

        public string Name { get; }

        public RegistryBaseKey CurrentLocalMachine64 => new RegistryBaseKey("HKLM64");

        public RegistryBaseKey CurrentLocalMachine32 => new RegistryBaseKey("HKLM32");
    }

    public class RegistryManager : IRegistryManager
    {
        public static readonly RegistryBaseKey BaseKeys = RegistryBaseKey.CurrentUser;

        public RegistryManager(RegistryBaseKey baseKey) { }

        public void Dispose() { }
    }
}

namespace Priritia.Common.SharedLibrary.System.Registry
{
    public static class RegistryExtensions
    {
        public static RegistryBaseKey GetCurrentUser32(RegistryBaseKey baseKeys)
        {
            return new RegistryBaseKey(baseKeys.Name + "32");
        }
    }
}

namespace Priritia.Common.SharedLibrary.System.File
{
    public static class ProfileLocation
    {
        public static string GetPath(string rootDirectoryName, string profileVersion)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), rootDirectoryName, profileVersion);
        }
    }
}

namespace Priritia.Common.Setting
{
    /// <summary>
    /// Entries of the application's own .config file.
    /// </summary>
    public class SetupSettings
    {
        public static SetupSettings FromConfigFile() { return new SetupSettings(); }

        public string ReadEntry(string name) { return ConfigurationManager.AppSettings[name]; }
    }
}

namespace Priritia.DesktopSearch.Configuration
{
    /// <summary>
    /// No configuration of an earlier version is looked for, so there is nothing to upgrade.
    /// </summary>
    public static class UpgraderCdsv4Tov40
    {
        public static void UpgradeConfigFileToCurrentCdsConfig(string profilePath, string profileVersion) { }

        public static bool CopyCDS4ConfigToCurrentDirectory(string profilePath, string profileVersion, out bool backupWasDone)
        {
            backupWasDone = false;
            return false;
        }
    }

    public static class UpgraderToNextVersion
    {
        public static void ApplyPreConfigurationLevel(string profilePath, string profileVersion) { }
    }
}
