namespace Priritia.Plugins.PluginsService
{
    /// <summary>
    /// Interface to the Plugins Service Application object.
    /// </summary>
    public interface IPluginsServiceApp
    {
        /// <summary>
        /// Indicate whether the service instance is initialized.
        /// </summary>
        /// <returns>Whether the service instance is initialized.</returns>
        bool IsServiceInstanceInitialized();
    }
}
