using System;
using System.ServiceModel;
using Priritia.Common.Rpc;

[ServiceContract]
public interface IGreeter
{
    [OperationContract]
    string Greet(string name);
}

public class Greeter : IGreeter
{
    public string Greet(string name) { return "Hello, " + name; }
}

// Hosts one service over a named pipe, prints what a client is handed to reach it, then stops.
public static class Program
{
    public static void Main()
    {
        using (var rpc = new Rpc("localhost"))
        {
            rpc.AddServiceEndpoint("Greeter", typeof(Greeter), typeof(IGreeter));
            rpc.StartService();

            // A client would open a channel with this binding and address; Mono's client cannot open
            // a net.pipe channel, so no call is made across the pipe here.
            var info = rpc.MakeServiceInfo("localhost");
            Console.WriteLine("Address: {0}", info.EndpointAddress("Greeter").Uri);
            Console.WriteLine("Binding: {0} ({1})", info.BindingInstance.Name, info.BindingInstance.Scheme);

            rpc.StopService();
        }
    }
}
