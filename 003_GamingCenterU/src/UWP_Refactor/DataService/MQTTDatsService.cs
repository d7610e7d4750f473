using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using UWP_Refactor.Helpers;
using UWP_Refactor.Models;

namespace UWP_Refactor.DataService
{
    /// <summary>
    /// The link to the GCUBridge broker on this machine, shared by the tray and the control center.
    /// It connects by itself in the background, retries until the broker answers and reconnects
    /// when the link drops. Every connect raises ClientConnectionEvent(true) after subscribing.
    /// </summary>
    public class MQTTDatsService : IDisposable
    {
        private const string BrokerHost = "127.0.0.1";
        private const int BrokerPort = 13688;
        private static readonly bool IsTray = typeof(MQTTDatsService).Assembly.GetName().Name == "SystrayComponent";
        private static readonly string[] TrayTopics = { "KeyboardManager/EnableStatus", "Fan/Status", "Tray/Status", "Customize/SupportInfo", "Languages/Control" };
        private static readonly string[] AppTopics = { "Languages/Info", "Openvino/HandWave", "Openvino/Facedetection", "Customize/Info", "Fan/Status",
            "MyRgbLightbar/Status", "Keyboard/Status", "Setting/Status", "System/#" };
        private static readonly string[] ControlTopics = { "Setting/Control", "System/Control", "Keyboard/Ctrl", "MyRgbLightbar/Control",
            "Customize/Control", "Customize/SupportControl", "Languages/Control", "Openvino/Control", "Fan/Control" };

        private static MQTTDatsService _Instance;
        private static readonly object _InstanceLock = new object();
        private readonly object _PublishLock = new object();
        private Task _PublishChain = Task.FromResult(0);
        private MqttClient client;
        private volatile bool stopped;

        /// <summary>
        /// Topic as a string, payload as a parsed JObject; raised on the client's thread.
        /// </summary>
        public event Action<object, object> DataChange;
        private Action<bool> _ClientConnectionEvent;

        /// <summary>
        /// A handler added while the link is up is told so at once: the callers subscribe after
        /// Instance has started connecting.
        /// </summary>
        public event Action<bool> ClientConnectionEvent
        {
            add
            {
                bool connected;
                lock (_InstanceLock)
                {
                    _ClientConnectionEvent += value;
                    connected = Connected;
                }
                if (connected)
                {
                    value(true);
                }
            }
            remove
            {
                lock (_InstanceLock)
                {
                    _ClientConnectionEvent -= value;
                }
            }
        }

        /// <summary>
        /// Created on first use; after Dispose the next use creates a new one.
        /// </summary>
        public static MQTTDatsService Instance
        {
            get
            {
                lock (_InstanceLock)
                {
                    return _Instance ?? (_Instance = new MQTTDatsService());
                }
            }
        }

        private MQTTDatsService()
        {
            new Thread(ConnectLoop) { IsBackground = true }.Start();
        }

        public bool Connected
        {
            get { return client != null && client.IsConnected; }
        }

        private void ConnectLoop()
        {
            string prefix = ClientPrefix();
            // One id per live process: the broker drops an older connection that uses the same id.
            int i = Process.GetCurrentProcess().Id % 20;
            string lastError = null;
            while (!stopped)
            {
                if (!Connected)
                {
                    try
                    {
                        MqttClient newClient = new MqttClient(BrokerHost, BrokerPort);
                        newClient.MqttMsgPublishReceived += Client_MqttMsgPublishReceived;
                        newClient.ConnectionClosed += Client_ConnectionClosed;
                        if (newClient.Connect(prefix + "_" + i, prefix + "_User_" + i, prefix + "_PwdPASSWORD_PLACEHOLDER_" + i) == 0)
                        {
                            lastError = null;
                            string[] topics = IsTray ? TrayTopics : AppTopics;
                            newClient.Subscribe(topics, topics.Select(t => (byte)0).ToArray());
                            if (stopped)
                            {
                                newClient.Disconnect();
                                break;
                            }
                            // Connected turns true together with taking the handlers, so a handler
                            // added meanwhile is told once, after the subscriptions.
                            Action<bool> handlers;
                            lock (_InstanceLock)
                            {
                                client = newClient;
                                handlers = _ClientConnectionEvent;
                            }
                            handlers?.Invoke(true);
                        }
                    }
                    catch (Exception e)
                    {
                        if (e.Message != lastError)
                        {
                            Trace.WriteLine("MQTTDatsService connect: " + e.Message);
                        }
                        lastError = e.Message;
                    }
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// The tray uses its own accounts; the control center uses the UWP accounts that the broker
        /// picks from the same registry values (MQTTServer.InitialzeClient).
        /// </summary>
        private static string ClientPrefix()
        {
            if (IsTray)
            {
                return "MyTray";
            }
            try
            {
                RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\OEM\GamingCenter2\");
                int ispost = (int)key?.GetValue("BridgeType", 0);
                int productid = (int)key?.GetValue("CustomizeTarget", 0);
                if (ispost == 1)
                {
                    return productid == 16 || productid == 25 ? "UWPIntelClient" : productid == 29 ? "UWPADATAClient" : "UWPSTDClient";
                }
            }
            catch (Exception)
            {
            }
            return "UWPClient";
        }

        private void Client_ConnectionClosed(object sender, EventArgs e)
        {
            if (sender == client && !stopped)
            {
                _ClientConnectionEvent?.Invoke(false);
            }
        }

        private void Client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            try
            {
                // Parsed in arrival order; a payload that is not a JSON object is dropped.
                JObject data = Json.ToObjectAsync<JObject>(Encoding.UTF8.GetString(e.Message)).Result;
                if (data != null)
                {
                    DataChange?.Invoke(e.Topic, data);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MQTTDatsService DataChange: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns at once; publishes run one after another in call order. save sets the retain flag.
        /// A publish asked for while the broker is not connected waits for the link and goes out then.
        /// </summary>
        public void PublishTopic(string topic, object data, bool save)
        {
            lock (_PublishLock)
            {
                _PublishChain = _PublishChain.ContinueWith(async t =>
                {
                    try
                    {
                        string json = await Json.StringifyAsync(data);
                        while (!Connected && !stopped)
                        {
                            await Task.Delay(100);
                        }
                        client.Publish(topic, Encoding.UTF8.GetBytes(json), 0, save);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("MQTTDatsService PublishTopic " + topic + ": " + e.Message);
                    }
                }).Unwrap();
            }
        }

        public void SendNumbersTopicToServer(List<Command> cmdList)
        {
            foreach (Command cmd in cmdList)
            {
                PublishTopic(cmd.key, cmd.value, false);
            }
        }

        /// <summary>
        /// The control topics whose name matches key, ignoring case ("keyboard/ctrl" gives "Keyboard/Ctrl").
        /// </summary>
        public IEnumerable<string> GetMQTT_Topics(string key)
        {
            return ControlTopics.Where(t => string.Equals(t, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Lets the publishes already asked for go out before the link closes.
        /// </summary>
        private void FlushPublishes()
        {
            lock (_PublishLock)
            {
                _PublishChain.Wait(2000);
            }
        }

        /// <summary>
        /// Closes the link for good: no reconnect follows.
        /// </summary>
        public void Disconnect()
        {
            stopped = true;
            try
            {
                FlushPublishes();
                client?.Disconnect();
            }
            catch (Exception)
            {
            }
            _ClientConnectionEvent?.Invoke(false);
        }

        public void Dispose()
        {
            stopped = true;
            try
            {
                if (Connected)
                {
                    FlushPublishes();
                    client.Disconnect();
                }
            }
            catch (Exception)
            {
            }
            lock (_InstanceLock)
            {
                if (_Instance == this)
                {
                    _Instance = null;
                }
            }
        }
    }
}
