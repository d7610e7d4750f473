/*
 * Runs one MQTT broker on TCP port 13688 and decides which clients may connect and what their
 * messages do. Construction fills two tables from four ClientManager groups and a fixed list: c_u
 * maps client id to username and u_psw maps username to password. StartMQTTService starts the
 * broker on its own thread, and every CONNECT passes through ValidatingMqttClients. Loopback
 * connections are checked against the tables. Other connections are checked against one stored
 * username and an AES-decrypted password. Incoming messages are traced, then, by client id and
 * topic, they replace that remote credential pair, raise ClientMessage or write a firmware
 * variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using MyNORREVANSERVICE.Helpers;
using MQTTService;

using NvramVariableVClass;

namespace MQTT_SERVER
{
    /// <summary>
    /// Used as a singleton through Instance; StopMQTTService drops it so the next Instance call
    /// reads the registry and rebuilds both tables.
    /// </summary>
    class MQTTServer
    {
        /// <summary>
        /// In the only place it is raised, data is the message payload decoded as a UTF-8 string.
        /// </summary>
        public delegate void ClientMessageHandler(string clientId,string topic, object data);
        /// <summary>
        /// Raised only for a SetExitCommand topic from a client id containing "UWPClient", on the
        /// thread that delivers the broker's message event.
        /// </summary>
        public event ClientMessageHandler ClientMessage;
        static MQTTServer service;
        /// <summary>
        /// Stays null until StartMqttserver has run on its thread, so a PublishTopic call before
        /// then throws inside its try and is only traced.
        /// </summary>
        MqttServer mqttServer;
        ClientManager _UWPClient;
        ClientManager _KeyboardClient;
        ClientManager _MyTrayClient;
        ClientManager _PluginClient;
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every client id from all groups and the
        /// fixed list must be distinct or construction fails.
        /// </summary>
        Dictionary<string, string> c_u = new Dictionary<string, string>();
        /// <summary>
        /// Also filled with Add, so usernames must be distinct across all groups and the fixed list
        /// for the same reason.
        /// </summary>
        Dictionary<string, string> u_psw = new Dictionary<string, string>();
        /// <summary>
        /// Remote credential pair, set by SetOutofNetWorkUserPassword or by a SetPassword message,
        /// and compared in OutofLocalHostNetwork.
        /// </summary>
        string OutofNetworkUserName{get;set;}
        string OutofNetowrkPassword{get;set;}
        /// <summary>
        /// Key passed to the AES decryption of passwords sent by non-loopback clients.
        /// </summary>
        string Decrypt_Key = "<DECRYPT_KEY>";
        int MqttServerPort = 13688;
        /// <summary>
        /// Appended to "SOFTWARE" or "SOFTWARE\WOW6432Node" by RegistrySoftwareKeyRead.
        /// </summary>
        private const string subkey = @"\OEM\GamingCenter2\";
        private const string filename = @"service.ini";

        //Singleton Mode
        private MQTTServer()
        {
            InitialzeClient();
        }

        /// <summary>
        /// Creates the instance on first call, which runs InitialzeClient and its registry reads.
        /// Later calls return the same object until StopMQTTService clears it.
        /// </summary>
        public static MQTTServer Instance()
        {
            if (service == null)
            {
                service = new MQTTServer();
                return service;
            }
            else
            {
                return service;
            }
        }

        /// <summary>
        /// Replaces the credentials that non-loopback clients must present. The password is
        /// compared against the client's password after decryption.
        /// </summary>
        public void SetOutofNetWorkUserPassword(string username,string password)
        {
            OutofNetworkUserName = username;
            OutofNetowrkPassword = password;
        }
        /// <summary>
        /// Chooses the registry view by OS bitness. For example, subkey "\OEM\GamingCenter2\" opens
        /// "SOFTWARE\OEM\GamingCenter2\" in the 64-bit view. The ?. returns null when the subkey is
        /// missing, while GetValue returns defaultvalue when only the value is missing.
        /// </summary>
        public static object RegistrySoftwareKeyRead(Microsoft.Win32.RegistryHive hKey, string SubKey, string Name, object defaultvalue)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                return Microsoft.Win32.RegistryKey.OpenBaseKey(hKey, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(@"SOFTWARE" + SubKey)?.GetValue(Name, defaultvalue);
            }
            else
            {
                return Microsoft.Win32.RegistryKey.OpenBaseKey(hKey, Microsoft.Win32.RegistryView.Registry32).OpenSubKey(@"SOFTWARE\WOW6432Node" + SubKey)?.GetValue(Name, defaultvalue);
            }

        }
        void InitialzeClient()
        {
            try
            {
                // A missing subkey yields null and the (int) cast throws, as does a non-DWORD
                // value, so either case lands in the catch and uses the plain "UWPClient" group. A
                // missing value gives 0.
                int ispost = (int)RegistrySoftwareKeyRead(Microsoft.Win32.RegistryHive.LocalMachine, subkey, "BridgeType", 0);
                int productid = (int)RegistrySoftwareKeyRead(Microsoft.Win32.RegistryHive.LocalMachine, subkey, "CustomizeTarget", 0);
                // With BridgeType 1, CustomizeTarget 16 or 25, 29, or any other value picks one of
                // three group names. Any other BridgeType uses "UWPClient".
                if (ispost == 1)
                {
                    if(productid == 16 || productid == 25)
                    {
                        _UWPClient = new ClientManager("UWPIntelClient", 20);
                    }
                    else if(productid ==29)
                    {
                        _UWPClient = new ClientManager("UWPADATAClient", 20);
                    }
                    else
                    {
                        _UWPClient = new ClientManager("UWPSTDClient", 20);
                    }
                }
                else
                {
                    _UWPClient = new ClientManager("UWPClient", 20);
                }


            }
            catch (Exception)
            {
                _UWPClient = new ClientManager("UWPClient", 20);
            }
           
            _KeyboardClient = new ClientManager("MyKeyboard", 20);
            _MyTrayClient = new ClientManager("MyTray", 20);
            c_u.Clear();
            u_psw.Clear();
            // Each group contributes its client-id/username pairs and then its username/password
            // pairs; with the fixed list, order only matters for which Add throws first on a
            // duplicate.
            foreach (KeyValuePair<string, string> id_user in _UWPClient.GetID_User())
            {
                c_u.Add(id_user.Key, id_user.Value);
            }
            foreach (KeyValuePair<string, string> user_pwd in _UWPClient.GetUser_Pwd())
            {
                u_psw.Add(user_pwd.Key, user_pwd.Value);
            }

            foreach (KeyValuePair<string, string> id_user in _KeyboardClient.GetID_User())
            {
                c_u.Add(id_user.Key, id_user.Value);
            }
            foreach (KeyValuePair<string, string> user_pwd in _KeyboardClient.GetUser_Pwd())
            {
                u_psw.Add(user_pwd.Key, user_pwd.Value);
            }

            foreach (KeyValuePair<string, string> id_user in _MyTrayClient?.GetID_User())
            {
                c_u.Add(id_user.Key, id_user.Value);
            }
            foreach (KeyValuePair<string, string> user_pwd in _MyTrayClient?.GetUser_Pwd())
            {
                u_psw.Add(user_pwd.Key, user_pwd.Value);
            }
            _PluginClient = new ClientManager("PluginClient",20);
            foreach (KeyValuePair<string, string> id_user in _PluginClient?.GetID_User())
            {
                c_u.Add(id_user.Key, id_user.Value);
            }
            foreach (KeyValuePair<string, string> user_pwd in _PluginClient?.GetUser_Pwd())
            {
                u_psw.Add(user_pwd.Key, user_pwd.Value);
            }
            // Fixed entries go in after the groups. A group that already supplied one of these ids
            // or usernames makes Add throw here.
            c_u.Add("MyControlCenter", "MyControlCenterUser");
            u_psw.Add("MyControlCenterUser", "<MY_CONTROL_CENTER_PASSWORD>");
            c_u.Add("MyTPDetector", "MyTPDetectorUser");
            u_psw.Add("MyTPDetectorUser", "<MY_TP_DETECTOR_PASSWORD>");
            c_u.Add("MyDynamicDesktop", "MyDynamicDesktopUser");
            u_psw.Add("MyDynamicDesktopUser", "<MY_DYNAMIC_DESKTOP_PASSWORD>");
            c_u.Add("OcTool", "OcToolUser");
            u_psw.Add("OcToolUser", "<OC_TOOL_PASSWORD>");
            c_u.Add("OcScanner", "OcScannerUser");
            u_psw.Add("OcScannerUser", "<OC_SCANNER_PASSWORD>");
            c_u.Add("OpenCL", "OpenCLUser");
            u_psw.Add("OpenCLUser", "<OPENCL_PASSWORD>");
        }
        /// <summary>
        /// The try only covers creating and starting the thread, and failures inside
        /// StartMqttserver are handled there. The log handler is attached right after the thread
        /// starts.
        /// </summary>
        public void StartMQTTService()
        {
            try
            {
                Thread mqttserverthread = new Thread(StartMqttserver);
                mqttserverthread.Start();

                MQTTnet.Diagnostics.MqttNetGlobalLogger.LogMessagePublished += MqttNetTrace_TraceMessagePublished;
                System.Diagnostics.Trace.WriteLine("MQTT START");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// StopAsync is not awaited. Clearing service means the next Instance call builds a new
        /// object with a null mqttServer and no ClientMessage subscribers, so it must be started
        /// and subscribed again.
        /// </summary>
        public void StopMQTTService()
        {
            mqttServer?.StopAsync();
            service = null;
            System.Diagnostics.Trace.WriteLine("MQTT STOP");
        }

        /// <summary>
        /// Only active TCP listeners are scanned, so a port held just by outgoing connections or by
        /// UDP reports false. With the broker running, 13688 reports true.
        /// </summary>
        public bool PortInUse(int port)
        {
            bool inUse = false;

            IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = ipProperties.GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }
            return inUse;
        }

        /// <summary>
        /// The payload is serialized to JSON and sent with the retain flag, so the broker keeps the
        /// last message per topic and hands it to later subscribers. As async void, callers can't
        /// await it, and every failure is only traced.
        /// </summary>
        public async void PublishTopic<T>( string topic, T payload,MQTTnet.Protocol.MqttQualityOfServiceLevel QosLevel)
        {
            try
            {
                var jsonstr = await Json.StringifyAsync(payload);
                var message = new MqttApplicationMessageBuilder()
                .WithTopic(topic)
                .WithPayload(jsonstr).WithRetainFlag(true)
                .Build();
                message.QualityOfServiceLevel = QosLevel;
                await mqttServer.PublishAsync(message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Publish error -->" + e.ToString());
            }

        }

        /// <summary>
        /// Does nothing if a server already exists. The options allow a backlog of 100 pending
        /// connections and 5 queued messages per client, with persistent sessions. Handlers are
        /// attached before StartAsync so no early event is missed. Only exceptions thrown before
        /// StartAsync returns its task reach the catch.
        /// </summary>
        void StartMqttserver()
        {
            if (mqttServer == null)
            {

                try
                {
                    var optionsBuilder = new MqttServerOptionsBuilder()
                        .WithConnectionBacklog(100)
                        .WithDefaultEndpointPort(MqttServerPort)
                        .WithMaxPendingMessagesPerClient(5)
                        .WithPersistentSessions()
                        .WithConnectionValidator(ValidatingMqttClients());
                    mqttServer = new MqttFactory().CreateMqttServer() as MqttServer;

                    mqttServer.ApplicationMessageReceived += MqttServer_ApplicationMessageReceived;
                    mqttServer.ClientConnected += MqttServer_ClientConnected;
                    mqttServer.ClientDisconnected += MqttServer_ClientDisconnected;
                    mqttServer.ClientSubscribedTopic += MqttServer_ClientSubscribedTopic;

                    mqttServer.StartAsync(optionsBuilder.Build());
  

                }
                catch (Exception)
                {
                    System.Diagnostics.Trace.WriteLine("Service start Fail");
                }
               
            }


        }

        private void MqttServer_ClientSubscribedTopic(object sender, MQTTnet.Server.MqttClientSubscribedTopicEventArgs e)
        {
        }

        /// <summary>
        /// Builds one line from the library's timestamp, thread, source, level and message, adding
        /// the exception text when there is one.
        /// </summary>
        void MqttNetTrace_TraceMessagePublished(object sender, MQTTnet.Diagnostics.MqttNetLogMessagePublishedEventArgs e)
        {
            var log = $">> [{e.TraceMessage.Timestamp:O}] [{e.TraceMessage.ThreadId}] [{e.TraceMessage.Source}] [{e.TraceMessage.Level}]: {e.TraceMessage.Message}";
            if (e.TraceMessage.Exception != null)
            {
                log += Environment.NewLine + e.TraceMessage.Exception.ToString();
            }
        }

        Action<MqttConnectionValidatorContext> ValidatingMqttClients()
        {
            return (new MqttServerOptions
            {
                ConnectionValidator = c =>
                {
                    bool IfLocalhost = false;
                    string[] endpointstr = c.Endpoint.Split(':');
                    if (endpointstr.Count() > 0)
                    {
                        string ip = endpointstr.First();
                        if (c.Endpoint.Contains("[::1]"))
                        {
                            IfLocalhost = true;
                        }
                        else if (c.Endpoint.Contains("127.0.0.1"))
                            {
                                IfLocalhost = true;
                            }
                        else
                        {
                            IfLocalhost = false;
                        }
                    }
                    if (IfLocalhost)
                    {
                        c.ReturnCode = LocalHostNetwork(c);
                    }
                    else
                    {
                        c.ReturnCode = OutofLocalHostNetwork(c);
                    }
                }
                
            }).ConnectionValidator;
        }
        
        /// <summary>
        /// For example, client "OcTool" with username "OcToolUser" and the matching u_psw entry is
        /// accepted. The same pair with another password gives BadUsernameOrPassword. An unknown
        /// id, or an id with a different username, gives IdentifierRejected. All comparisons are
        /// ordinal and case-sensitive.
        /// </summary>
        MqttConnectReturnCode LocalHostNetwork(MqttConnectionValidatorContext c)
        {
            if (c_u.ContainsKey(c.ClientId))
            {
                if (c_u[c.ClientId] == c.Username)
                {
                    if (u_psw.ContainsKey(c.Username) && u_psw[c.Username] == c.Password)
                    {
                        return MqttConnectReturnCode.ConnectionAccepted;
                    }
                    else
                    {
                        return MqttConnectReturnCode.ConnectionRefusedBadUsernameOrPassword;
                    }
                }
            }
            return MqttConnectReturnCode.ConnectionRefusedIdentifierRejected;
        }

        /// <summary>
        /// A password that fails to decrypt (bad Base64, wrong length, null) throws into the empty
        /// catch, so it is rejected with IdentifierRejected just like a wrong username or password.
        /// </summary>
        MqttConnectReturnCode OutofLocalHostNetwork(MqttConnectionValidatorContext c)
        {
            try
            {
                var passwordBuffer12 = StringEncrypt.aesDecryptBase64(c.Password, Decrypt_Key);
                if (c.Username == OutofNetworkUserName && passwordBuffer12 == OutofNetowrkPassword)
                {
                    return MqttConnectReturnCode.ConnectionAccepted;
                }
            }
            catch (Exception)
            {

            }
            return MqttConnectReturnCode.ConnectionRefusedIdentifierRejected;
        }

        private void MqttServer_ClientDisconnected(object sender, MQTTnet.Server.MqttClientDisconnectedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("clinet disconnect " + e.ClientId);
        }

        private void MqttServer_ClientConnected(object sender, MQTTnet.Server.MqttClientConnectedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("clinet conncet " + e.ClientId);
        }

        /// <summary>
        /// Topics are matched with Contains, and the first matching branch wins. The payload is
        /// left out of the trace for SetPassword topics. Both catch blocks swallow everything,
        /// including exceptions from ClientMessage subscribers.
        /// </summary>
        private async void MqttServer_ApplicationMessageReceived(object sender, MQTTnet.MqttApplicationMessageReceivedEventArgs e)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("### RECEIVED APPLICATION MESSAGE ###");
                System.Diagnostics.Trace.WriteLine($"+ Client = {e.ClientId}");
                System.Diagnostics.Trace.WriteLine($"+ Topic = {e.ApplicationMessage.Topic}");
                if (!e.ApplicationMessage.Topic.Contains("Service/SetPassword"))
                {
                    System.Diagnostics.Trace.WriteLine($"+ Payload = {Encoding.UTF8.GetString(e.ApplicationMessage.Payload)}");
                }
                System.Diagnostics.Trace.WriteLine($"+ QoS = {e.ApplicationMessage.QualityOfServiceLevel}");
                System.Diagnostics.Trace.WriteLine($"+ Retain = {e.ApplicationMessage.Retain}");
                try
                {


                    // The JSON payload must have username and password fields. Both are stored in
                    // memory before the ini write, so remote validation uses them even if that
                    // write fails. They are written to service.ini as received.
                    if (e.ClientId.Contains("UWPClient") && e.ApplicationMessage.Topic.Contains("Service/SetPassword"))
                    {
                        //Service could record User name and password for remote port connection

                        dynamic data = await Json.ToObjectAsync<dynamic>(Encoding.UTF8.GetString(e.ApplicationMessage.Payload));
                        OutofNetworkUserName = data.username;
                        OutofNetowrkPassword = data.password;
                        try
                        {
                            SetupIniIP inherit = new SetupIniIP();
                            inherit.IniWriteValue("serviceinit", "username", OutofNetworkUserName, filename);
                            inherit.IniWriteValue("serviceinit", "password", OutofNetowrkPassword, filename);

                        }
                        catch
                        {

                        }
                    }
                    else if(e.ClientId.Contains("UWPClient") && e.ApplicationMessage.Topic.Contains("Service/SetExitCommand"))
                    {
                        // Raised with the raw payload text, and only when at least one handler is
                        // attached.
                        if (ClientMessage != null)
                        {
                            ClientMessage(e.ClientId, e.ApplicationMessage.Topic, Encoding.UTF8.GetString(e.ApplicationMessage.Payload));
                        }
                    }
                    else if (c_u.ContainsKey(e.ClientId) && e.ApplicationMessage.Topic.Contains("Service/FWBuffer"))
                    {
                        // Any client id in c_u qualifies, so a remote client whose id is not in
                        // the table is ignored here. The payload needs name, mode and data. A mode
                        // other than Byte, UInt16 or UInt32 does nothing. Out-of-range data, such
                        // as 300 with mode Byte, makes Convert throw OverflowException, which the
                        // inner catch drops silently.
                        dynamic data = await Json.ToObjectAsync<dynamic>(Encoding.UTF8.GetString(e.ApplicationMessage.Payload));

                        if (Convert.ToString(data.mode) == "Byte")
                        {
                            NvramVariable.SetFwVarsBuf(Convert.ToString(data.name), Convert.ToByte(data.data));

                        }
                        else if (Convert.ToString(data.mode) == "UInt16")
                        {
                            NvramVariable.SetFwVarsBuf(Convert.ToString(data.name), Convert.ToUInt16(data.data));
                        }
                        else if (Convert.ToString(data.mode) == "UInt32")
                        {
                            NvramVariable.SetFwVarsBuf(Convert.ToString(data.name), Convert.ToUInt32(data.data));
                        }


                    }

                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
