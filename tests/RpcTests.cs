/*
 * Tests the Rpc host, which exposes WCF service endpoints by name. Endpoints are added before
 * StartService opens them, StopService and Dispose close them, and MakeServiceInfo gives clients
 * the binding and endpoint address needed to reach them. Named pipes are the default protocol, and
 * tcp is chosen by the second constructor argument.
 */
using System;
using System.ServiceModel;
using Priritia.Common.Rpc;
using Xunit;

namespace Priritia.Tests
{
    /// <summary>
    /// A sessionful contract, which both the named-pipe binding and the tcp binding can carry.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IEchoService
    {
        [OperationContract]
        string Echo(string text);
    }

    public class EchoService : IEchoService
    {
        public string Echo(string text) { return text; }
    }

    public class RpcTests
    {
        [Fact]
        public void ServicesAddedAndStartedAreStoppedAndDisposedWithoutError()
        {
            var rpc = new Rpc("localhost");
            // Two endpoints with different names can share the same service and contract types.
            rpc.AddServiceEndpoint("RpcTestsEcho", typeof(EchoService), typeof(IEchoService));
            rpc.AddServiceEndpoint("RpcTestsEcho2", typeof(EchoService), typeof(IEchoService));
            rpc.StartService();
            rpc.StopService();
            // Nothing is left to open once stopped.
            rpc.StartService();
            rpc.Dispose();
        }

        [Fact]
        public void SecondEndpointWithTheSameNameThrows()
        {
            using (var rpc = new Rpc())
            {
                rpc.AddServiceEndpoint("Twice", typeof(EchoService), typeof(IEchoService));
                // Endpoint names must be unique within one Rpc instance.
                Assert.Throws<ArgumentException>(() => rpc.AddServiceEndpoint("Twice", typeof(EchoService), typeof(IEchoService)));
            }
        }

        [Fact]
        public void TcpProtocolHostsAndAnswersOverItsOwnBinding()
        {
            // Port 0 asks the operating system for a free port. The listener is stopped right away
            // so the service can bind that port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string address = "localhost:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var rpc = new Rpc(address, "tcp"))
            {
                rpc.AddServiceEndpoint("RpcTestsTcpEcho", typeof(EchoService), typeof(IEchoService));
                rpc.StartService();
                // The client info is built for the same address, so the channel reaches the host
                // that was just started.
                var info = rpc.MakeServiceInfo(address);
                Assert.IsType<NetTcpBinding>(info.BindingInstance);
                var factory = new ChannelFactory<IEchoService>(info.BindingInstance, info.EndpointAddress("RpcTestsTcpEcho"));
                var client = factory.CreateChannel();
                Assert.Equal("over tcp", client.Echo("over tcp"));
                ((IClientChannel)client).Close();
                factory.Close();
            }
        }

        [Fact]
        public void ServiceInfoNamesTheClientAddressAndThePipeBinding()
        {
            using (var rpc = new Rpc("localhost"))
            {
                var info = rpc.MakeServiceInfo("otherhost");
                Assert.Equal(new Uri("net.pipe://otherhost/CDS/Search"), info.EndpointAddress("Search").Uri);
                var binding = Assert.IsType<NetNamedPipeBinding>(info.BindingInstance);
                Assert.Equal(NetNamedPipeSecurityMode.None, binding.Security.Mode);
                Assert.Equal(TimeSpan.MaxValue, binding.ReceiveTimeout);
                // The binding is shared by every instance.
                Assert.Same(info.BindingInstance, new Rpc("tcp").MakeServiceInfo("x").BindingInstance);
            }
        }
    }
}
