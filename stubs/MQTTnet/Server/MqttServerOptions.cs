// Stand-in for MQTTnet 2.8: the broker's options, their builder, the connection validator context and the server event args.
using System;
using MQTTnet.Protocol;

namespace MQTTnet.Server
{
    public class MqttServerOptions
    {
        public Action<MqttConnectionValidatorContext> ConnectionValidator { get; set; }
        /// <summary>
        /// The port sits directly on the options here, while MQTTnet keeps it in
        /// DefaultEndpointOptions.
        /// </summary>
        internal int Port { get; set; } = 1883;
        internal int ConnectionBacklog { get; set; } = 10;
        internal int MaxPendingMessagesPerClient { get; set; } = 250;
        internal bool EnablePersistentSessions { get; set; }
    }

    public class MqttServerOptionsBuilder
    {
        readonly MqttServerOptions _options = new MqttServerOptions();

        public MqttServerOptionsBuilder WithConnectionBacklog(int value)
        {
            _options.ConnectionBacklog = value;
            return this;
        }

        public MqttServerOptionsBuilder WithDefaultEndpointPort(int value)
        {
            _options.Port = value;
            return this;
        }

        public MqttServerOptionsBuilder WithMaxPendingMessagesPerClient(int value)
        {
            _options.MaxPendingMessagesPerClient = value;
            return this;
        }

        public MqttServerOptionsBuilder WithPersistentSessions()
        {
            _options.EnablePersistentSessions = true;
            return this;
        }

        public MqttServerOptionsBuilder WithConnectionValidator(Action<MqttConnectionValidatorContext> value)
        {
            _options.ConnectionValidator = value;
            return this;
        }

        public MqttServerOptions Build()
        {
            return _options;
        }
    }

    public class MqttConnectionValidatorContext
    {
        public MqttConnectionValidatorContext(string clientId, string username, string password, string endpoint)
        {
            ClientId = clientId;
            Username = username;
            Password = password;
            Endpoint = endpoint;
        }

        public string ClientId { get; }
        public string Username { get; }
        public string Password { get; }
        public string Endpoint { get; }
        public MqttConnectReturnCode ReturnCode { get; set; } = MqttConnectReturnCode.ConnectionAccepted;
    }

    public class MqttClientConnectedEventArgs : EventArgs
    {
        public MqttClientConnectedEventArgs(string clientId) { ClientId = clientId; }
        public string ClientId { get; }
    }

    public class MqttClientDisconnectedEventArgs : EventArgs
    {
        public MqttClientDisconnectedEventArgs(string clientId) { ClientId = clientId; }
        public string ClientId { get; }
    }

    public class MqttClientSubscribedTopicEventArgs : EventArgs
    {
        public MqttClientSubscribedTopicEventArgs(string clientId, string topicFilter)
        {
            ClientId = clientId;
            TopicFilter = topicFilter;
        }

        public string ClientId { get; }
        public string TopicFilter { get; }
    }
}
