/*
 * Windows service registered as GCUBridge that hosts the MQTTServer broker. On start it reads an
 * optional username and password from section serviceinit of service.ini. It passes them to the
 * broker before hooking a trace handler to client messages and starting the service. On stop it
 * asks MQTTServer.Instance() to stop the service.
 */
using System.ServiceProcess;
using MQTT_SERVER;
using MyNORREVANSERVICE.Helpers;

namespace MQTTService
{
    public class Service1 : ServiceBase
    {
        private const string filename = @"service.ini";

        public Service1()
        {
            ServiceName = "GCUBridge";
        }

        protected override void OnStart(string[] args)
        {
            MQTTServer server = MQTTServer.Instance();

            //Remote port connection keeps the user name and password that Service/SetPassword recorded
            SetupIniIP inherit = new SetupIniIP();
            string username = inherit.IniReadValue("serviceinit", "username", filename);
            string password = inherit.IniReadValue("serviceinit", "password", filename);
            // The credentials reach the broker only when at least one of the two values is
            // non-empty.
            if (username != "" || password != "")
            {
                server.SetOutofNetWorkUserPassword(username, password);
            }

            // The handler is attached before StartMQTTService, so messages from the first clients
            // are already traced.
            server.ClientMessage += Server_ClientMessage;
            server.StartMQTTService();
        }

        protected override void OnStop()
        {
            MQTTServer.Instance().StopMQTTService();
        }

        private void Server_ClientMessage(string clientId, string topic, object data)
        {
            System.Diagnostics.Trace.WriteLine($"client message {clientId} {topic} {data}");
        }
    }
}
