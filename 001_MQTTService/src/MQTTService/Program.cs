/*
 * Service entry point: hands a Service1 to the service control manager and blocks until the
 * service stops.
 */
using System.ServiceProcess;

namespace MQTTService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new Service1());
        }
    }
}
