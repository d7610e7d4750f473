// Stand-in for MQTTnet 2.8: the application message, its builder and the received-message event args.
using System;
using System.Text;
using MQTTnet.Protocol;

namespace MQTTnet
{
    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public byte[] Payload { get; set; } = new byte[0];
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
        public bool Retain { get; set; }
    }

    public class MqttApplicationMessageBuilder
    {
        readonly MqttApplicationMessage _message = new MqttApplicationMessage();

        public MqttApplicationMessageBuilder WithTopic(string topic)
        {
            _message.Topic = topic;
            return this;
        }

        public MqttApplicationMessageBuilder WithPayload(string payload)
        {
            _message.Payload = payload == null ? new byte[0] : Encoding.UTF8.GetBytes(payload);
            return this;
        }

        public MqttApplicationMessageBuilder WithRetainFlag(bool retain)
        {
            _message.Retain = retain;
            return this;
        }

        public MqttApplicationMessage Build()
        {
            // Returns one shared instance and checks no topic; MQTTnet's Build makes a new message
            // each call and throws when no topic is set.
            return _message;
        }
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(string clientId, MqttApplicationMessage applicationMessage)
        {
            ClientId = clientId;
            ApplicationMessage = applicationMessage;
        }

        public string ClientId { get; }
        public MqttApplicationMessage ApplicationMessage { get; }
    }
}
