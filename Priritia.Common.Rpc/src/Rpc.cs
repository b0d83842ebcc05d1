namespace Priritia.Common.Rpc {
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.ServiceModel.Description;

	/// <summary>
	/// Utility class to ease the use of RPC.
	/// This class should hide the RPC stack, if a new stack must be used it should be done on this level.
	/// </summary>
	public class Rpc : IDisposable {
		public class ServiceInfo {
			public System.ServiceModel.Channels.Binding BindingInstance {
				get;
				internal set;
			}

			internal String BaseAddress {
				get;
				set;
			}

			public EndpointAddress EndpointAddress(String serviceName) {
				return new EndpointAddress(new Uri(string.Format("{0}/{1}", BaseAddress, serviceName)));
			}
		}

		private const String Magic = "CDS";
		private readonly String m_protocol;
		private readonly String m_bindingAddress;

		private static System.ServiceModel.Channels.Binding m_binding;

		private readonly Dictionary<string, ServiceHost> m_serviceHostsInstanceKeeper =
			new Dictionary<string, ServiceHost>();

		/// <param name="protocol">tcp, http, net.pipe</param>
		public Rpc(string bindingAddress = "localhost", string protocol = "net.pipe") {
			// WCF names the tcp scheme net.tcp.
			m_protocol = protocol == "tcp" ? "net.tcp" : protocol;
			m_bindingAddress = bindingAddress;
		}

		public void Dispose() {
			Dispose(true);
		}

		private System.ServiceModel.Channels.Binding Binding {
			get {
				// One binding is shared by every Rpc instance and every ServiceInfo of the same
				// protocol; it is built lazily without a lock, built again when an instance of
				// another protocol asks for it, and Dispose on any instance clears it for all.
				if (m_binding == null || m_binding.Scheme != m_protocol) {
					// The named-pipe binding's limits and timeouts are given to tcp and http too.
					NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
					binding.MaxBufferPoolSize = 0;
					binding.MaxReceivedMessageSize = Int32.MaxValue;
					binding.MaxConnections = 10;
					binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
					binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
					binding.ReaderQuotas.MaxDepth = int.MaxValue;
					binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
					binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
					// Sessions are required and the receive timeout never elapses, so an idle
					// client session is kept open until it is closed or aborted.
					binding.ReceiveTimeout = TimeSpan.MaxValue;
					binding.SendTimeout = new TimeSpan(0, 1, 0);
					binding.OpenTimeout = new TimeSpan(0, 1, 0);
					binding.CloseTimeout = new TimeSpan(0, 1, 0);

					m_binding = binding;
					if (m_protocol == "net.tcp") {
						m_binding = new NetTcpBinding(SecurityMode.None) {
							MaxBufferPoolSize = binding.MaxBufferPoolSize,
							MaxReceivedMessageSize = binding.MaxReceivedMessageSize,
							MaxConnections = binding.MaxConnections,
							ReaderQuotas = binding.ReaderQuotas,
						};
					} else if (m_protocol == "http") {
						// Every endpoint requires a session, which http has through a reliable session.
						m_binding = new WSHttpBinding(SecurityMode.None, true) {
							MaxBufferPoolSize = binding.MaxBufferPoolSize,
							MaxReceivedMessageSize = binding.MaxReceivedMessageSize,
							ReaderQuotas = binding.ReaderQuotas,
						};
					}
					m_binding.ReceiveTimeout = binding.ReceiveTimeout;
					m_binding.SendTimeout = binding.SendTimeout;
					m_binding.OpenTimeout = binding.OpenTimeout;
					m_binding.CloseTimeout = binding.CloseTimeout;
				}

				return m_binding;
			}
		}

		/// <summary>
		/// Add any service and make it available after StartService call
		/// </summary>
		public void AddServiceEndpoint(
			String serviceName,
			Type serviceType,
			Type serviceContract) {
			/*
			 *  build the URI where services will be hosted
			 */
			Uri[] baseAddresses = {
				new Uri(String.Format("{0}://{1}/{2}", m_protocol, m_bindingAddress, Magic))
			};

			// Every host shares the same base address; WCF matches each endpoint by its full
			// address, so two services must not share a serviceName.
			ServiceHost serviceHost = new ServiceHost(serviceType, baseAddresses);

			/*
			 * host service
			 */
			ServiceBehaviorAttribute sb = EnsureBehaviorAttribute(serviceHost.Description);
			sb.ConcurrencyMode = ConcurrencyMode.Multiple; // we are multi thread
			sb.InstanceContextMode = InstanceContextMode.PerSession; // session

			string uri = String.Format(
				"{0}://{1}/{2}/{3}",
				m_protocol,
				m_bindingAddress,
				Magic,
				serviceName);

			ServiceEndpoint se = serviceHost.AddServiceEndpoint(serviceContract, Binding, uri);
			se.Contract.SessionMode = SessionMode.Required;

			// Dictionary.Add throws on a duplicate serviceName, but only after the host was built;
			// that host is then never opened or aborted.
			m_serviceHostsInstanceKeeper.Add(serviceName, serviceHost);
		}

		/// <summary>
		/// This must be called once everything is added.
		/// </summary>
		public void StartService() {
			foreach (ServiceHost serviceHost in m_serviceHostsInstanceKeeper.Values) {
				serviceHost.Open();
			}
		}

		public void StopService() {
			foreach (ServiceHost serviceHost in m_serviceHostsInstanceKeeper.Values) {
				try {
					// Abort instead of Close, so stopping never waits for calls still running; the
					// hosts are then dropped, and StartService opens nothing until services are
					// added again.
					serviceHost.Abort();
				} catch (Exception) { }
			}

			m_serviceHostsInstanceKeeper.Clear();
		}

		public ServiceInfo MakeServiceInfo(String serviceAddress) {
			// serviceAddress takes the place of the host's bindingAddress, so a client reaches the
			// host only when both name the same machine.
			ServiceInfo info = new ServiceInfo {
				BindingInstance = Binding,
				BaseAddress = String.Format("{0}://{1}/{2}", m_protocol, serviceAddress, Magic),
			};

			return info;
		}

		private void Dispose(bool disposing) {
			if (!disposing) { return; }

			StopService();

			m_binding = null;
		}

		private ServiceBehaviorAttribute EnsureBehaviorAttribute(ServiceDescription service) {
			ServiceBehaviorAttribute serviceBehaviorAttribute;
			// Reuses the attribute already declared on the service type, so the concurrency and
			// instancing set below override what that type declares.
			if (service.Behaviors.Contains(typeof(ServiceBehaviorAttribute)))
				serviceBehaviorAttribute =
					(ServiceBehaviorAttribute) service.Behaviors[typeof(ServiceBehaviorAttribute)];
			else {
				serviceBehaviorAttribute = new ServiceBehaviorAttribute();
				service.Behaviors.Insert(0, serviceBehaviorAttribute);
			}

			return serviceBehaviorAttribute;
		}
	}
}
