// Stand-in for MQTTnet 2.8: the broker. MQTT 3.1.1 and 3.1 over TCP on a dual-mode IPv6 socket, one thread a client:
// validates each CONNECT, routes PUBLISH to matching subscriptions (+ and #), keeps retained messages, and keeps
// the sessions of clients that connect without clean session (with persistent sessions on).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Diagnostics;
using MQTTnet.Protocol;

namespace MQTTnet.Server
{
    public class MqttServer
    {
        public event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;
        public event EventHandler<MqttClientConnectedEventArgs> ClientConnected;
        public event EventHandler<MqttClientDisconnectedEventArgs> ClientDisconnected;
        public event EventHandler<MqttClientSubscribedTopicEventArgs> ClientSubscribedTopic;

        readonly object _lock = new object();
        readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        readonly HashSet<Connection> _connections = new HashSet<Connection>();
        readonly Dictionary<string, MqttApplicationMessage> _retained = new Dictionary<string, MqttApplicationMessage>();
        MqttServerOptions _options;
        Socket _listener;

        sealed class Session
        {
            public readonly Dictionary<string, byte> Subscriptions = new Dictionary<string, byte>();
            public readonly Queue<(MqttApplicationMessage Message, byte Qos)> Pending = new Queue<(MqttApplicationMessage, byte)>();
            public Connection Connection;
            public bool Clean;
        }

        sealed class Connection
        {
            readonly NetworkStream _stream;
            ushort _nextId;

            public Connection(Socket socket)
            {
                Socket = socket;
                _stream = new NetworkStream(socket, true);
            }

            public Socket Socket { get; }
            public string ClientId;
            public Session Session;

            public MqttPacketReader Read() => MqttPacketReader.Read(_stream);

            public void Send(byte[] packet)
            {
                lock (this)
                {
                    _stream.Write(packet, 0, packet.Length);
                }
            }

            public ushort NextId()
            {
                lock (this)
                {
                    return _nextId = (ushort)(_nextId % ushort.MaxValue + 1);
                }
            }

            public void Close() => _stream.Close();
        }

        /// <summary>
        /// Only a plain TCP endpoint is opened, and a second call is not refused; MQTTnet's server
        /// can also open a TLS endpoint and throws InvalidOperationException when it is already
        /// started.
        /// </summary>
        public Task StartAsync(MqttServerOptions options)
        {
            _options = options;
            bool ipv6 = Socket.OSSupportsIPv6;
            var listener = new Socket(ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            if (ipv6)
            {
                listener.DualMode = true;
            }
            listener.Bind(new IPEndPoint(ipv6 ? IPAddress.IPv6Any : IPAddress.Any, options.Port));
            listener.Listen(options.ConnectionBacklog);
            _listener = listener;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();
            Log(MqttNetLogLevel.Info, "Started on port " + options.Port);
            return Task.CompletedTask;
        }

        public Task StopAsync()
        {
            Socket listener;
            List<Connection> connections;
            lock (_lock)
            {
                listener = _listener;
                _listener = null;
                connections = _connections.ToList();
                _sessions.Clear();
            }
            listener?.Close();
            connections.ForEach(c => c.Close());
            Log(MqttNetLogLevel.Info, "Stopped");
            return Task.CompletedTask;
        }

        // A message from the server itself: retained and routed like a client's, without validation.
        public Task PublishAsync(MqttApplicationMessage applicationMessage)
        {
            Dispatch(applicationMessage);
            return Task.CompletedTask;
        }

        void AcceptLoop(Socket listener)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.Accept();
                }
                catch (Exception e)
                {
                    if (_listener == listener)
                    {
                        Log(MqttNetLogLevel.Error, "Accepting connections failed", e);
                    }
                    return;
                }
                var connection = new Connection(socket);
                lock (_lock)
                {
                    _connections.Add(connection);
                }
                new Thread(() => Run(connection)) { IsBackground = true }.Start();
            }
        }

        void Run(Connection connection)
        {
            bool connected = false;
            try
            {
                connection.Socket.SendTimeout = 10000;
                connection.Socket.ReceiveTimeout = 10000;
                string endpoint = connection.Socket.RemoteEndPoint.ToString();
                var connect = connection.Read();
                if (connect == null || connect.Header >> 4 != 1)
                {
                    return;
                }
                string protocol = connect.String();
                byte level = connect.Byte();
                byte flags = connect.Byte();
                int keepAlive = connect.UInt16();
                if (!(protocol == "MQTT" && level == 4 || protocol == "MQIsdp" && level == 3))
                {
                    connection.Send(Connack(false, MqttConnectReturnCode.ConnectionRefusedUnacceptableProtocolVersion));
                    return;
                }
                string clientId = connect.String();
                if ((flags & 0x04) != 0)
                {
                    // Unlike here, MQTTnet publishes a client's will message when that client
                    // drops without sending DISCONNECT.
                    connect.String();   // will topic and will message: not kept
                    connect.Binary();
                }
                string username = (flags & 0x80) != 0 ? connect.String() : null;
                string password = (flags & 0x40) != 0 ? connect.String() : null;

                var context = new MqttConnectionValidatorContext(clientId, username, password, endpoint);
                _options.ConnectionValidator?.Invoke(context);
                if (context.ReturnCode != MqttConnectReturnCode.ConnectionAccepted)
                {
                    connection.Send(Connack(false, context.ReturnCode));
                    return;
                }

                Connection older;
                lock (_lock)
                {
                    if (!_connections.Contains(connection))
                    {
                        return;   // the server stopped meanwhile
                    }
                    bool clean = (flags & 0x02) != 0 || !_options.EnablePersistentSessions;
                    _sessions.TryGetValue(clientId, out var session);
                    older = session?.Connection;
                    bool present = session != null && !clean;
                    if (!present)
                    {
                        session = new Session();
                        _sessions[clientId] = session;
                    }
                    session.Clean = clean;
                    session.Connection = connection;
                    connection.Session = session;
                    connection.ClientId = clientId;
                    connection.Send(Connack(present && level == 4, MqttConnectReturnCode.ConnectionAccepted));
                    while (session.Pending.Count > 0)
                    {
                        var pending = session.Pending.Dequeue();
                        Send(connection, pending.Message, pending.Qos, false);
                    }
                }
                older?.Close();
                connected = true;
                Raise(ClientConnected, new MqttClientConnectedEventArgs(clientId));

                connection.Socket.ReceiveTimeout = keepAlive * 1500;   // 0: no keep-alive
                MqttPacketReader packet;
                while ((packet = connection.Read()) != null && Handle(connection, packet))
                {
                }
            }
            catch (Exception e)
            {
                Log(MqttNetLogLevel.Verbose, "Connection of " + connection.ClientId + " ended: " + e.Message);
            }
            finally
            {
                connection.Close();
                lock (_lock)
                {
                    _connections.Remove(connection);
                    var session = connection.Session;
                    if (session != null && session.Connection == connection)
                    {
                        session.Connection = null;
                        if (session.Clean && _sessions.TryGetValue(connection.ClientId, out var current) && current == session)
                        {
                            _sessions.Remove(connection.ClientId);
                        }
                    }
                }
                if (connected)
                {
                    Raise(ClientDisconnected, new MqttClientDisconnectedEventArgs(connection.ClientId));
                }
            }
        }

        // Handles one packet after CONNECT; false ends the connection.
        bool Handle(Connection connection, MqttPacketReader packet)
        {
            switch (packet.Header >> 4)
            {
                case 3: // PUBLISH
                    int qos = (packet.Header >> 1) & 3;
                    var message = new MqttApplicationMessage
                    {
                        Topic = packet.String(),
                        QualityOfServiceLevel = (MqttQualityOfServiceLevel)qos,
                        Retain = (packet.Header & 1) != 0
                    };
                    if (qos > 2 || message.Topic.IndexOfAny(Wildcards) >= 0)
                    {
                        return false;
                    }
                    ushort id = qos > 0 ? packet.UInt16() : (ushort)0;
                    message.Payload = packet.Rest();
                    if (qos > 0)
                    {
                        connection.Send(new MqttPacketWriter().UInt16(id).ToPacket(qos == 1 ? (byte)0x40 : (byte)0x50)); // PUBACK or PUBREC
                    }
                    Raise(ApplicationMessageReceived, new MqttApplicationMessageReceivedEventArgs(connection.ClientId, message));
                    Dispatch(message);
                    return true;
                case 5: // PUBREC for a QoS 2 message sent to the client -> PUBREL
                    connection.Send(new MqttPacketWriter().UInt16(packet.UInt16()).ToPacket(0x62));
                    return true;
                case 6: // PUBREL -> PUBCOMP
                    connection.Send(new MqttPacketWriter().UInt16(packet.UInt16()).ToPacket(0x70));
                    return true;
                case 4: // PUBACK
                case 7: // PUBCOMP
                    return true;
                case 8:
                    Subscribe(connection, packet);
                    return true;
                case 10: // UNSUBSCRIBE -> UNSUBACK
                    // No ClientUnsubscribedTopic event is raised here, unlike MQTTnet's server.
                    ushort unsubscribeId = packet.UInt16();
                    lock (_lock)
                    {
                        while (packet.More)
                        {
                            connection.Session.Subscriptions.Remove(packet.String());
                        }
                    }
                    connection.Send(new MqttPacketWriter().UInt16(unsubscribeId).ToPacket(0xB0));
                    return true;
                case 12: // PINGREQ -> PINGRESP
                    connection.Send(new byte[] { 0xD0, 0 });
                    return true;
                default: // DISCONNECT, or a packet a client must not send
                    return false;
            }
        }

        void Subscribe(Connection connection, MqttPacketReader packet)
        {
            var suback = new MqttPacketWriter().UInt16(packet.UInt16());
            var filters = new List<string>();
            var retained = new List<(MqttApplicationMessage Message, byte Qos)>();
            lock (_lock)
            {
                while (packet.More)
                {
                    string filter = packet.String();
                    byte qos = packet.Byte();
                    if (qos > 2 || !IsValidFilter(filter))
                    {
                        suback.Raw(0x80);
                        continue;
                    }
                    connection.Session.Subscriptions[filter] = qos;
                    suback.Raw(qos);
                    filters.Add(filter);
                    retained.AddRange(_retained.Values.Where(m => Matches(filter, m.Topic))
                        .Select(m => (m, Math.Min(qos, (byte)m.QualityOfServiceLevel))));
                }
            }
            connection.Send(suback.ToPacket(0x90));
            filters.ForEach(f => Raise(ClientSubscribedTopic, new MqttClientSubscribedTopicEventArgs(connection.ClientId, f)));
            retained.ForEach(r => Send(connection, r.Message, r.Qos, true));
        }

        void Dispatch(MqttApplicationMessage message)
        {
            var targets = new List<(Connection Connection, byte Qos)>();
            lock (_lock)
            {
                if (message.Retain)
                {
                    if (message.Payload.Length == 0)
                    {
                        _retained.Remove(message.Topic);
                    }
                    else
                    {
                        _retained[message.Topic] = message;
                    }
                }
                foreach (var session in _sessions.Values)
                {
                    var matching = session.Subscriptions.Where(s => Matches(s.Key, message.Topic)).Select(s => (int)s.Value).ToList();
                    if (matching.Count == 0)
                    {
                        continue;
                    }
                    byte qos = (byte)Math.Min(matching.Max(), (int)message.QualityOfServiceLevel);
                    if (session.Connection != null)
                    {
                        targets.Add((session.Connection, qos));
                    }
                    else
                    {
                        session.Pending.Enqueue((message, qos));
                        while (session.Pending.Count > _options.MaxPendingMessagesPerClient)
                        {
                            session.Pending.Dequeue();
                        }
                    }
                }
            }
            targets.ForEach(t => Send(t.Connection, message, t.Qos, false));
        }

        void Send(Connection connection, MqttApplicationMessage message, byte qos, bool retain)
        {
            var publish = new MqttPacketWriter().String(message.Topic);
            if (qos > 0)
            {
                publish.UInt16(connection.NextId());
            }
            try
            {
                connection.Send(publish.Raw(message.Payload).ToPacket((byte)(0x30 | qos << 1 | (retain ? 1 : 0))));
            }
            catch (Exception e)
            {
                Log(MqttNetLogLevel.Warning, "Sending to " + connection.ClientId + " failed", e);
                connection.Close();
            }
        }

        static readonly char[] Wildcards = { '+', '#' };

        static bool IsValidFilter(string filter)
        {
            var levels = filter.Split('/');
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i].Length > 1 && levels[i].IndexOfAny(Wildcards) >= 0 || levels[i] == "#" && i < levels.Length - 1)
                {
                    return false;
                }
            }
            return filter.Length > 0;
        }

        // MQTT 3.1.1 topic matching: '+' is one level, a trailing '#' the rest (and the parent level);
        // topics starting with '$' match no filter that starts with a wildcard.
        static bool Matches(string filter, string topic)
        {
            if (topic.StartsWith("$") && filter.IndexOfAny(Wildcards) == 0)
            {
                return false;
            }
            var f = filter.Split('/');
            var t = topic.Split('/');
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] == "#")
                {
                    return true;
                }
                if (i >= t.Length || f[i] != "+" && f[i] != t[i])
                {
                    return false;
                }
            }
            return f.Length == t.Length;
        }

        static byte[] Connack(bool sessionPresent, MqttConnectReturnCode code)
        {
            return new MqttPacketWriter().Raw(sessionPresent ? (byte)1 : (byte)0, (byte)code).ToPacket(0x20);
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            try
            {
                handler?.Invoke(this, args);
            }
            catch (Exception e)
            {
                Log(MqttNetLogLevel.Error, "Event handler failed", e);
            }
        }

        static void Log(MqttNetLogLevel level, string message, Exception exception = null)
        {
            MqttNetGlobalLogger.Publish(nameof(MqttServer), level, message, exception);
        }
    }
}
