// Stand-in for MQTTnet 2.8: the global logger that the broker reports its log lines to.
using System;
using System.Threading;

namespace MQTTnet.Diagnostics
{
    public enum MqttNetLogLevel
    {
        Verbose,
        Info,
        Warning,
        Error
    }

    public class MqttNetLogMessage
    {
        public DateTime Timestamp { get; set; }
        public int ThreadId { get; set; }
        public string Source { get; set; }
        public MqttNetLogLevel Level { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    public class MqttNetLogMessagePublishedEventArgs : EventArgs
    {
        public MqttNetLogMessagePublishedEventArgs(MqttNetLogMessage traceMessage)
        {
            TraceMessage = traceMessage;
        }

        public MqttNetLogMessage TraceMessage { get; }
    }

    public static class MqttNetGlobalLogger
    {
        public static event EventHandler<MqttNetLogMessagePublishedEventArgs> LogMessagePublished;

        internal static void Publish(string source, MqttNetLogLevel level, string message, Exception exception = null)
        {
            LogMessagePublished?.Invoke(null, new MqttNetLogMessagePublishedEventArgs(new MqttNetLogMessage
            {
                Timestamp = DateTime.UtcNow,
                ThreadId = Thread.CurrentThread.ManagedThreadId,
                Source = source,
                Level = level,
                Message = message,
                Exception = exception
            }));
        }
    }
}
