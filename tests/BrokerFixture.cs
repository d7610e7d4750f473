using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MQTTService;
using Xunit;

// Every test that uses the broker's port joins this collection: the real GCUBridge service runs for all of them.
[CollectionDefinition("Broker")]
public class BrokerCollection : ICollectionFixture<BrokerFixture> { }

public class BrokerFixture : IDisposable
{
    public const string Host = "127.0.0.1";
    public const int Port = 13688;

    // the service as the service controller drives it: its protected OnStart and OnStop
    readonly object service = Activator.CreateInstance(typeof(Service1));

    void Call(string name, params object[] args)
    {
        typeof(Service1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
    }

    public BrokerFixture()
    {
        // HKLM of the tests lives in an empty folder of their own (Mono reads the variable at its first registry access)
        string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
        if (Directory.Exists(registry)) Directory.Delete(registry, true);
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        Start();
    }

    public void Start()
    {
        if (!Wait(() => !Listening()))
            throw new InvalidOperationException("another program listens on " + Port);
        Call("OnStart", (object)new string[0]);
        if (!Wait(Listening))
            throw new TimeoutException("GCUBridge does not listen on " + Port);
    }

    public void Stop()
    {
        Call("OnStop");
        Wait(() => !Listening());
    }

    public void Dispose() { Stop(); }

    // (Mono's GetActiveTcpListeners also lists closed connections of the port, so ask the port itself)
    static bool Listening()
    {
        try
        {
            using (var probe = new TcpClient())
                probe.Connect(Host, Port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public static bool Wait(Func<bool> condition, int timeoutMs = 10000)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > timeoutMs) return false;
            Thread.Sleep(50);
        }
        return true;
    }
}
