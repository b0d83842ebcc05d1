// STAND-IN for the command-line parts: the commands the app knows, and the pipe over which a
// second instance hands its command line to the first (RpcPiping of 001 on the first instance, a
// WCF channel on the second).
using System;
using System.ServiceModel;
using Priritia.Common.Library.System.Threading;
using Priritia.Common.Logging.MemoryLogging;
using Priritia.Common.Rpc;
using Priritia.DesktopSearch.Controller;
using Priritia.DesktopSearch.Controller.AppServices;
using Priritia.DesktopSearch.Controller.AppServices.CommandLine.Rpc;
using Priritia.DesktopSearch.Controller.CommandLine;

namespace Priritia.DesktopSearch.Common.CommandLine
{
    /// <summary>
    /// One argument: /showwindow, /background or /serial:KEY.
    /// </summary>
    public class CommandLine
    {
        public CommandLine(string argument)
        {
            if (string.IsNullOrEmpty(argument) || argument[0] != '/')
            {
                throw new InvalidCommandException("Not a command: " + argument);
            }
            var separator = argument.IndexOf(':');
            Name = (separator < 0 ? argument.Substring(1) : argument.Substring(1, separator - 1)).ToLowerInvariant();
            Value = separator < 0 ? null : argument.Substring(separator + 1);
        }

        public string Name { get; }

        public string Value { get; }

        public bool IsBackgroundCommand => Name == "background";

        public bool IsSerialCommand => Name == "serial";

        public bool IsShowWindowCommand => Name == "showwindow";

        /// <returns>0 for a command this app knows.</returns>
        public int CheckSecretHash()
        {
            return IsBackgroundCommand || IsSerialCommand || IsShowWindowCommand ? 0 : 1;
        }
    }
}

namespace Priritia.DesktopSearch.Controller.AppServices.CommandLine.Rpc
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ICommandLineRpc
    {
        [OperationContract]
        void ParseCommand(string argument);
    }
}

namespace Priritia.DesktopSearch.Controller.CommandLine
{
    public class CommandLineProvider : ICommandLineProvider
    {
        private readonly Cds m_cds;

        public CommandLineProvider(Cds cds) { m_cds = cds; }

        public void ExecuteCommand(string argument)
        {
            var command = new Common.CommandLine.CommandLine(argument);
            if (command.CheckSecretHash() == 0)
            {
                ThreadExecution.ExecuteInMainThreadSynchronously(() => m_cds.Execute(command));
            }
        }
    }
}

namespace Priritia.DesktopSearch.Controller.AppServices.CommandLine
{
    public class CommandLineService : ICommandLineRpc, IDisposable
    {
        private const string PipeName = "CdsCommandLine";
        private readonly MemoryLogger m_log;
        private readonly ICommandLineProvider m_provider;
        private RpcPiping m_host;
        private ChannelFactory<ICommandLineRpc> m_factory;
        private ICommandLineRpc m_channel;

        public CommandLineService(MemoryLogger log, IAppServices appServices, ICommandLineProvider provider)
        {
            m_log = log;
            m_provider = provider;
        }

        /// <summary>
        /// First instance: answer the command lines of later instances.
        /// </summary>
        public void StartListening()
        {
            m_host = new RpcPiping(PipeName, null, "localhost");
            m_host.RegisterCallback<ICommandLineRpc>(this);
            m_host.StartService();
        }

        /// <summary>
        /// Later instance: connect to the first.
        /// </summary>
        public bool MayInitializeCommandLineConnection()
        {
            if (m_channel != null)
            {
                return true;
            }
            try
            {
                var info = new Priritia.Common.Rpc.Rpc("localhost").MakeServiceInfo("localhost");
                m_factory = new ChannelFactory<ICommandLineRpc>(info.BindingInstance, info.EndpointAddress(PipeName));
                m_channel = m_factory.CreateChannel();
                return true;
            }
            catch (CommunicationException exception)
            {
                m_log.Error("Cannot reach the running instance.", exception);
                return false;
            }
        }

        /// <summary>
        /// Sends the argument to the first instance, or, on it, carries it out.
        /// </summary>
        public void ParseCommand(string argument)
        {
            if (m_channel != null)
            {
                m_channel.ParseCommand(argument);
            }
            else
            {
                m_provider.ExecuteCommand(argument);
            }
        }

        public void Dispose()
        {
            (m_channel as IClientChannel)?.Abort();
            m_channel = null;
            m_factory?.Abort();
            m_factory = null;
            m_host?.Dispose();
            m_host = null;
        }
    }
}
