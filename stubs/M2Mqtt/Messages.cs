// Stand-in for the M2Mqtt client library: the received-message event args and the CONNACK return codes.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message, byte qosLevel, bool retain)
        {
            Topic = topic;
            Message = message;
            QosLevel = qosLevel;
            Retain = retain;
        }

        public string Topic { get; }
        public byte[] Message { get; }
        public byte QosLevel { get; }
        public bool Retain { get; }
    }
}

namespace M2Mqtt.Messages
{
    // The return codes of a CONNACK, as MqttClient.Connect returns them.
    public static class MqttMsgConnack
    {
        public const byte CONN_ACCEPTED = 0x00;
        public const byte CONN_REFUSED_PROT_VERS = 0x01;
        public const byte CONN_REFUSED_IDENT_REJECTED = 0x02;
        public const byte CONN_REFUSED_USERNAME_PASSWORD = 0x04;
    }
}
