using System.ServiceModel;

namespace Priritia.Plugins.RemotePlugin.Services
{
    /// <summary>
    /// What the plugins service answers over its pipe.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IPluginServiceCallback
    {
        [OperationContract]
        bool IsServiceInstanceInitialized();
    }
}
