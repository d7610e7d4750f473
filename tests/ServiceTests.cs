/*
 * Checks the broker service that the fixture starts by connecting M2Mqtt clients over loopback and
 * asserting login return codes, message relay, retained delivery, firmware-variable writes and
 * server events. Each test opens clients through Connect, which records them so that Dispose can
 * disconnect them after the test. Remote logins go through RemoteRelay, so the broker sees a
 * source address other than 127.0.0.1. Steps whose effect depends on the service handling a
 * publish are retried through BrokerFixture.Wait.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTT_SERVER;
using MQTTnet.Protocol;
using MQTTService;
using NvramVariableVClass;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

// The GCUBridge service (001) as started by the fixture, with real clients on loopback.
[Collection("Broker")]
public class ServiceTests : IDisposable
{
    /// <summary>
    /// The shared fixture of the "Broker" collection, which the restart test stops and starts.
    /// </summary>
    readonly BrokerFixture broker;
    readonly List<MqttClient> clients = new List<MqttClient>();

    public ServiceTests(BrokerFixture broker) { this.broker = broker; }

    public void Dispose()
    {
        // The IsConnected check lets Dispose run twice, once inside the restart test and once from
        // xUnit, without disconnecting a client again.
        foreach (var client in clients)
            if (client.IsConnected) client.Disconnect();
    }

    /// <summary>
    /// The client is recorded before Connect so that Dispose still sees it. Connect returns the
    /// CONNACK code: 0 accepted, 2 identifier rejected, 4 bad user name or password.
    /// </summary>
    byte Connect(string id, string user, string password, int port = BrokerFixture.Port)
    {
        var client = new MqttClient(BrokerFixture.Host, port);
        clients.Add(client);
        return client.Connect(id, user, password);
    }

    // a connected client with the ClientManager account <prefix>_<i>
    MqttClient Account(string prefix, int i)
    {
        // For example, prefix "MyKeyboard" and i 3 give id "MyKeyboard_3" and user
        // "MyKeyboard_User_3".
        Assert.Equal(0, Connect(prefix + "_" + i, prefix + "_User_" + i, prefix + "_PwdPASSWORD_PLACEHOLDER_" + i));
        return clients[clients.Count - 1];
    }

    static BlockingCollection<string> Subscribe(MqttClient client, string topic)
    {
        var received = new BlockingCollection<string>();
        // The handler is attached before Subscribe so that a retained message sent right after
        // subscribing is not missed.
        client.MqttMsgPublishReceived += (s, e) => { if (e.Topic == topic) received.Add(Encoding.UTF8.GetString(e.Message)); };
        client.Subscribe(new[] { topic }, new byte[] { 1 });
        return received;
    }

    // a port that relays one connection to the broker from 127.0.0.2, so that the broker sees a remote client
    // (a client that connects to 127.0.0.2 itself still leaves from 127.0.0.1)
    static int RemoteRelay()
    {
        // Port 0 lets the OS choose a free port, which is returned at the end.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            using (var inner = listener.AcceptTcpClient())
            using (var outer = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
            {
                // Stopping after the first accept means each relay port serves exactly one
                // connection.
                listener.Stop();
                outer.Connect(BrokerFixture.Host, BrokerFixture.Port);
                // When either copy direction ends, the using blocks close both sockets, which ends
                // the other copy too.
                Task.WaitAny(inner.GetStream().CopyToAsync(outer.GetStream()), outer.GetStream().CopyToAsync(inner.GetStream()));
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static byte[] Utf8(string text) { return Encoding.UTF8.GetBytes(text); }

    // a UWPClient index that the programs' own data services (UWPClient_<process id % 20>) do not hold
    static readonly int FreeUwp = (System.Diagnostics.Process.GetCurrentProcess().Id + 1) % 20;

    /// <summary>
    /// The three cases are the right password (0), a wrong password (4) and an unknown client id
    /// (2).
    /// </summary>
    [Theory]
    [InlineData("UWPClient_0", "UWPClient_User_0", "UWPClient_PwdPASSWORD_PLACEHOLDER_0", 0)]
    [InlineData("UWPClient_0", "UWPClient_User_0", "UWPClient_PwdPASSWORD_PLACEHOLDER_1", 4)]
    [InlineData("UWPClient_99", "UWPClient_User_0", "UWPClient_PwdPASSWORD_PLACEHOLDER_0", 2)]
    public void LocalLoginFollowsTheAccountTable(string id, string user, string password, byte code)
    {
        Assert.Equal(code, Connect(id, user, password));
    }

    [Fact]
    public void RemoteLoginSetByUWPClientIsKeptAcrossRestart()
    {
        // A new password each run means a value stored by an earlier run cannot satisfy the login.
        string password = Guid.NewGuid().ToString("N");
        string encrypted = StringEncrypt.aesEncryptBase64(password, "<DECRYPT_KEY>");
        Account("UWPClient", FreeUwp).Publish("Service/SetPassword", Utf8("{\"username\":\"remote\",\"password\":\"" + password + "\"}"), 1, false);
        Assert.True(BrokerFixture.Wait(() => Connect("AnyId", "remote", encrypted, RemoteRelay()) == 0));
        Assert.Equal(2, Connect("AnyId", "remote", StringEncrypt.aesEncryptBase64("wrong", "<DECRYPT_KEY>"), RemoteRelay()));

        // Clients are disconnected before the restart, so only the stored remote password can make
        // the last login succeed.
        Dispose();
        broker.Stop();
        broker.Start();
        Assert.True(BrokerFixture.Wait(() => Connect("AnyId", "remote", encrypted, RemoteRelay()) == 0));
    }

    [Fact]
    public void FWBufferWritesThroughNvramVariableForTheServiceOwnClientsOnly()
    {
        Account("MyKeyboard", 3).Publish("Service/FWBuffer", Utf8("{\"mode\":\"UInt16\",\"name\":\"TestFwVar\",\"data\":4660}"), 1, false);
        Assert.True(BrokerFixture.Wait(() => Equals(NvramVariable.GetFwVarsBuf("TestFwVar"), (ushort)4660)));

        // a remote login, as Service/SetPassword records it, writes no firmware variable
        string password = Guid.NewGuid().ToString("N");
        Account("UWPClient", FreeUwp).Publish("Service/SetPassword", Utf8("{\"username\":\"remote\",\"password\":\"" + password + "\"}"), 1, false);
        Assert.True(BrokerFixture.Wait(() => Connect("AnyId", "remote", StringEncrypt.aesEncryptBase64(password, "<DECRYPT_KEY>"), RemoteRelay()) == 0));
        clients[clients.Count - 1].Publish("Service/FWBuffer", Utf8("{\"mode\":\"UInt16\",\"name\":\"RemoteFwVar\",\"data\":1}"), 1, false);
        // Passes only if the variable is still unset when the 1000 ms wait ends.
        Assert.False(BrokerFixture.Wait(() => NvramVariable.GetFwVarsBuf("RemoteFwVar") != null, 1000));
    }

    [Fact]
    public void PublishReachesSubscriberAndRetainedReachesLaterSubscriber()
    {
        string topic = "Test/Relay/" + Guid.NewGuid().ToString("N"), got = null;
        var first = Subscribe(Account("MyKeyboard", 0), topic);
        var publisher = Account("MyKeyboard", 1);
        // The publish is repeated on each poll because the first subscription may not be active
        // yet.
        Assert.True(BrokerFixture.Wait(() => { publisher.Publish(topic, Utf8("live"), 0, false); return first.TryTake(out got, 200); }));
        Assert.Equal("live", got);

        publisher.Publish(topic, Utf8("kept"), 1, true);
        // Copies of "live" left over from the repeated publishes are skipped until the retained
        // "kept" arrives.
        Assert.True(BrokerFixture.Wait(() => first.TryTake(out got, 200) && got == "kept"));
        Assert.True(Subscribe(Account("MyKeyboard", 2), topic).TryTake(out got, 5000));
        Assert.Equal("kept", got);
    }

    [Fact]
    public void PublishTopicReachesSubscriber()
    {
        string topic = "Test/Server/" + Guid.NewGuid().ToString("N"), got;
        var received = Subscribe(Account("MyKeyboard", 4), topic);
        // The anonymous object arrives as JSON, as the expected string shows.
        MQTTServer.Instance().PublishTopic(topic, new { Mode = "Turbo" }, MqttQualityOfServiceLevel.AtLeastOnce);
        Assert.True(received.TryTake(out got, 5000));
        Assert.Equal("{\"Mode\":\"Turbo\"}", got);
    }

    [Fact]
    public void SetExitCommandFromUWPClientRaisesClientMessage()
    {
        var raised = new BlockingCollection<string>();
        // The handler stays attached to the singleton server after this test ends.
        MQTTServer.Instance().ClientMessage += (id, topic, data) => raised.Add(id + " " + topic + " " + data);
        Account("UWPClient", FreeUwp).Publish("Service/SetExitCommand", Utf8("exit"), 1, false);
        string got;
        Assert.True(raised.TryTake(out got, 5000));
        Assert.Equal("UWPClient_" + FreeUwp + " Service/SetExitCommand exit", got);
    }
}
