using System;
using System.Threading.Tasks;
using Priritia.Common.Library.Exception;
using Priritia.Common.Library.System.Threading;
using Priritia.Common.Logging;
using Priritia.Common.Rpc;
using Priritia.Plugins.CommonPlugin.Plugin;
using Priritia.Plugins.RemotePlugin.Services;

namespace Priritia.Plugins.PluginsService.Rpc
{
    /// <summary>
    /// Plugins service RPC connection.
    /// </summary>
    internal class RpcConnection : IDisposable, IPluginServiceCallback
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="app">PluginsServiceApp instance.</param>
        /// <param name="initialized">Whether the service is initialized.</param>
        public RpcConnection(IPluginsServiceApp app, out bool initialized)
        {
            // This is set before the try block, so IsServiceInstanceInitialized works even if
            // setup below fails.
            m_app = app;

            try
            {
                m_messagingThread = new MessagingThread();
                // The pump has to run before PluginServices and the pipe are given this thread.
                m_messagingThread.StartMessagePump();

                // Creation of plugin services using the main thread (dispatcher) but it should be the messaging thread.
                PluginServices.InitializeComponents(new PluginServices(new TaskFactoryWrapper((TaskScheduler)null), m_messagingThread));

                // The pipe name and host must match the ones the client connects to.
                m_rpc = new RpcPiping("CSSClientPluginsService", null, "localhost");
                // The callback is registered before StartService, so the first client call can
                // reach it.
                m_rpc.RegisterCallback<IPluginServiceCallback>(this);
                m_rpc.StartService();

                // The caller passes its own m_initialized field here, so callbacks see this write.
                // Calls that arrive between StartService and this line report false.
                initialized = true;
            }
            catch (Exception exception)
            {
                exception.Handle();
                // The exception is logged and swallowed. The constructor returns normally, and any
                // members that were already created are left for Dispose.
                initialized = false;
            }
        }
        #endregion Constructors

        #region Implement IDisposable

        /// <summary>
        /// Release RPC resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Release unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// Whether are disposing now.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose may be called repeatedly. Only the first call does any work.
            if (m_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose the RPC connection.
                try
                {
                    // If this throws, the messaging thread is not disposed, yet m_disposed is
                    // still set below, so no later call tries again.
                    m_rpc?.Dispose();
                    m_rpc = null;

                    m_messagingThread?.Dispose();
                    m_messagingThread = null;
                }
                catch (System.Exception exception)
                {
                    exception.Handle(Logger.Level.Debug);
                }

                // This message is logged even when disposal failed.
                ExceptionExtension.LogException(Logger.Level.Info, "PluginsService Rpc terminated.");
            }

            m_disposed = true;
        }
        #endregion Implement IDisposable

        #region Implementation of IPluginServiceCallback
        /// <summary>
        /// Indicate whether the service instance is initialized.
        /// </summary>
        /// <returns>Whether the service instance is initialized.</returns>
        public bool IsServiceInstanceInitialized()
        {
            // This reflects the app's flag, which FinalizeApp clears before disposing this
            // connection.
            return m_app?.IsServiceInstanceInitialized() ?? false;
        }

        #endregion Implementation of IPluginServiceCallback

        #region Attributes

        /// <summary>
        /// Plugins Service App.
        /// </summary>
        private readonly IPluginsServiceApp m_app;

        // Thread for communication operations.
        private MessagingThread? m_messagingThread;

        // RPC pipe used to communicate with the plugins service.
        private RpcPiping? m_rpc;

        // True when the instance is already disposed, false otherwise.
        private bool m_disposed;
        #endregion Attributes
    }
}
