// Stand-in for the M2Mqtt client library: an MQTT 3.1.1 client over TCP (clean session, keep-alive 60 s),
// with a reader thread that raises MqttMsgPublishReceived and ConnectionClosed.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using M2Mqtt.Messages;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);
        public delegate void ConnectionClosedEventHandler(object sender, EventArgs e);

        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;
        public event ConnectionClosedEventHandler ConnectionClosed;

        const int KeepAlivePeriod = 60;
        readonly string _host;
        readonly int _port;
        readonly object _writeLock = new object();
        NetworkStream _stream;
        Timer _keepAlive;
        DateTime _lastReceived;
        ushort _nextId;

        public MqttClient(string brokerHostName, int brokerPort)
        {
            _host = brokerHostName;
            _port = brokerPort;
        }

        public string ClientId { get; private set; }
        public bool IsConnected { get; private set; }

        // CONNECT and wait for CONNACK; returns its return code (MqttMsgConnack.CONN_ACCEPTED when accepted).
        public byte Connect(string clientId, string username, string password)
        {
            // Socket and DNS errors from Open, and the IOException or timeout below, leave Connect
            // as they are; M2Mqtt wraps a failed connect in MqttConnectionException.
            var socket = Open();
            socket.SendTimeout = 10000;
            socket.ReceiveTimeout = KeepAlivePeriod * 1000;
            var stream = new NetworkStream(socket, true);
            try
            {
                byte flags = (byte)(0x02 | (username != null ? 0x80 : 0) | (password != null ? 0x40 : 0)); // clean session, user, password
                var connect = new MqttPacketWriter().String("MQTT").Raw(4, flags).UInt16(KeepAlivePeriod).String(clientId);
                if (username != null)
                {
                    connect.String(username);
                }
                if (password != null)
                {
                    connect.String(password);
                }
                var packet = connect.ToPacket(0x10);
                stream.Write(packet, 0, packet.Length);
                var connack = MqttPacketReader.Read(stream);
                if (connack == null || connack.Header != 0x20)
                {
                    throw new IOException("The broker sent no CONNACK");
                }
                connack.Byte();
                byte code = connack.Byte();
                if (code != MqttMsgConnack.CONN_ACCEPTED)
                {
                    stream.Close();
                    return code;
                }
                socket.ReceiveTimeout = 0;
                lock (_writeLock)
                {
                    _stream = stream;
                    _lastReceived = DateTime.UtcNow;
                    ClientId = clientId;
                    IsConnected = true;
                    _keepAlive = new Timer(KeepAlive, stream, KeepAlivePeriod * 500, KeepAlivePeriod * 500);
                }
                new Thread(() => ReadLoop(stream)) { IsBackground = true }.Start();
                return code;
            }
            catch
            {
                stream.Close();
                throw;
            }
        }

        /// <summary>
        /// Only the SUBSCRIBE packet is sent; ReadLoop drops the SUBACK, so no MqttMsgSubscribed
        /// event follows as it does in M2Mqtt.
        /// </summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            ushort id = NextId();
            var subscribe = new MqttPacketWriter().UInt16(id);
            for (int i = 0; i < topics.Length; i++)
            {
                subscribe.String(topics[i]).Raw(qosLevels[i]);
            }
            Send(subscribe.ToPacket(0x82));
            return id;
        }

        /// <summary>
        /// The packet is sent once and forgotten, with no wildcard check on the topic, no retry and
        /// no MqttMsgPublished event; M2Mqtt throws for a topic holding + or #, keeps QoS 1 and 2
        /// messages in flight until they are acknowledged and then raises MqttMsgPublished.
        /// </summary>
        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            ushort id = NextId();
            var publish = new MqttPacketWriter().String(topic);
            if (qosLevel > 0)
            {
                publish.UInt16(id);
            }
            Send(publish.Raw(message).ToPacket((byte)(0x30 | qosLevel << 1 | (retain ? 1 : 0))));
            return id;
        }

        public void Disconnect()
        {
            var stream = _stream;
            if (!IsConnected)
            {
                return;
            }
            try
            {
                Send(new byte[] { 0xE0, 0 });
            }
            finally
            {
                Close(stream);
            }
        }

        Socket Open()
        {
            Exception error = null;
            foreach (var address in Dns.GetHostAddresses(_host))
            {
                var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.Connect(address, _port);
                    return socket;
                }
                catch (SocketException e)
                {
                    socket.Close();
                    error = e;
                }
            }
            throw error ?? new SocketException((int)SocketError.HostNotFound);
        }

        void ReadLoop(NetworkStream stream)
        {
            try
            {
                MqttPacketReader packet;
                while ((packet = MqttPacketReader.Read(stream)) != null)
                {
                    _lastReceived = DateTime.UtcNow;
                    switch (packet.Header >> 4)
                    {
                        case 3: // PUBLISH
                            byte qos = (byte)((packet.Header >> 1) & 3);
                            string topic = packet.String();
                            ushort id = qos > 0 ? packet.UInt16() : (ushort)0;
                            byte[] message = packet.Rest();
                            if (qos > 0)
                            {
                                Send(new MqttPacketWriter().UInt16(id).ToPacket(qos == 1 ? (byte)0x40 : (byte)0x50)); // PUBACK or PUBREC
                            }
                            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message, qos, (packet.Header & 1) != 0));
                            break;
                        case 5: // PUBREC -> PUBREL
                            Send(new MqttPacketWriter().UInt16(packet.UInt16()).ToPacket(0x62));
                            break;
                        case 6: // PUBREL -> PUBCOMP
                            Send(new MqttPacketWriter().UInt16(packet.UInt16()).ToPacket(0x70));
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // the link failed or was closed
            }
            Close(stream);
        }

        // Sends PINGREQ every half keep-alive period; closes the link when the broker has been silent too long.
        void KeepAlive(object state)
        {
            var stream = (NetworkStream)state;
            try
            {
                if (DateTime.UtcNow - _lastReceived > TimeSpan.FromSeconds(KeepAlivePeriod * 1.5))
                {
                    throw new TimeoutException();
                }
                Send(new byte[] { 0xC0, 0 });
            }
            catch (Exception)
            {
                Close(stream);
            }
        }

        void Send(byte[] packet)
        {
            lock (_writeLock)
            {
                if (_stream == null)
                {
                    throw new InvalidOperationException("Not connected");
                }
                _stream.Write(packet, 0, packet.Length);
            }
        }

        ushort NextId()
        {
            lock (_writeLock)
            {
                return _nextId = (ushort)(_nextId % ushort.MaxValue + 1);
            }
        }

        // Closes the link once (a later Connect's link is left alone) and raises ConnectionClosed.
        void Close(NetworkStream stream)
        {
            lock (_writeLock)
            {
                if (stream != _stream || !IsConnected)
                {
                    return;
                }
                IsConnected = false;
                _keepAlive.Dispose();
            }
            stream.Close();
            ConnectionClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
