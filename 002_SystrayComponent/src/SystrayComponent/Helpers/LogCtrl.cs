using System.Diagnostics;

namespace SystrayComponent.Helpers
{
    /// <summary>
    /// Program trace: the lines go to the trace listeners (MONO_TRACE_LISTENER=Console.Out shows them).
    /// </summary>
    public static class LogCtrl
    {
        public static void TraceMessageProgramData(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
