// Stand-in for MQTTnet 2.8: the factory that creates the broker.
using MQTTnet.Server;

namespace MQTTnet
{
    public class MqttFactory
    {
        public MqttServer CreateMqttServer()
        {
            return new MqttServer();
        }
    }
}
