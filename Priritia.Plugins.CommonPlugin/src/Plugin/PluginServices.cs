using Priritia.Common.Library.System.Threading;

namespace Priritia.Plugins.CommonPlugin.Plugin
{
    /// <summary>
    /// The threads that plugins run their work on, set once for the process.
    /// </summary>
    public class PluginServices
    {
        public PluginServices(TaskFactoryWrapper taskFactory, MessagingThread messagingThread)
        {
            TaskFactory = taskFactory;
            MessagingThread = messagingThread;
        }

        public static PluginServices Current { get; private set; }

        public TaskFactoryWrapper TaskFactory { get; }

        public MessagingThread MessagingThread { get; }

        public static void InitializeComponents(PluginServices pluginServices)
        {
            Current = pluginServices;
        }
    }
}
