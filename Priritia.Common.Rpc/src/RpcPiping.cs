namespace Priritia.Common.Rpc {
	using System;
	using System.ServiceModel;

	/// <summary>
	/// One named pipe answered by a single registered instance, at the address and with the
	/// binding that Rpc gives (net.pipe://host/CDS/pipeName).
	/// </summary>
	public class RpcPiping : IDisposable {
		private readonly String m_pipeName;
		private readonly String m_host;
		private ServiceHost m_serviceHost;

		/// <param name="remotePipeName">The other side's pipe; a side that only serves passes null.</param>
		public RpcPiping(String pipeName, String remotePipeName, String host) {
			m_pipeName = pipeName;
			m_host = host;
		}

		/// <summary>
		/// The instance itself answers every call, whatever the session.
		/// </summary>
		public void RegisterCallback<T>(T instance) {
			Rpc.ServiceInfo info = new Rpc(m_host).MakeServiceInfo(m_host);
			m_serviceHost = new ServiceHost(instance);
			ServiceBehaviorAttribute behavior = m_serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>();
			behavior.InstanceContextMode = InstanceContextMode.Single;
			behavior.ConcurrencyMode = ConcurrencyMode.Multiple;
			m_serviceHost.AddServiceEndpoint(typeof(T), info.BindingInstance, info.EndpointAddress(m_pipeName).Uri);
		}

		public void StartService() {
			m_serviceHost.Open();
		}

		/// <summary>
		/// Aborts, as Rpc.StopService does, so closing never waits for calls still running.
		/// </summary>
		public void Dispose() {
			m_serviceHost?.Abort();
			m_serviceHost = null;
		}
	}
}
