// Stand-in for MQTTnet 2.8: the protocol enums (CONNACK return codes and QoS levels of MQTT 3.1.1).
namespace MQTTnet.Protocol
{
    public enum MqttConnectReturnCode : byte
    {
        ConnectionAccepted = 0,
        ConnectionRefusedUnacceptableProtocolVersion = 1,
        ConnectionRefusedIdentifierRejected = 2,
        ConnectionRefusedBadUsernameOrPassword = 4
    }

    public enum MqttQualityOfServiceLevel : byte
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }
}
