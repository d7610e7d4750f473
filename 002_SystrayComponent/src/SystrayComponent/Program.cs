/*
 * Starts a single-instance Windows Forms tray application. Main uses a named mutex and a
 * process-name count to decide whether to run at all. It then wires global exception logging
 * through LogCtrl and runs SystrayApplicationContext on the message loop, closing the mutex when
 * the loop exits. A second class holds a flat set of public settings fields with no behavior of
 * its own.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SystrayComponent.Helpers;

#nullable enable
namespace SystrayComponent
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Mutex mutex;
            // If the named mutex already exists, another instance created it, so Main skips the
            // whole block and returns without starting anything.
            if (!Mutex.TryOpenExisting("CCUSystrayComponentMutex", out mutex))
            {
                var processes = Process.GetProcessesByName("SystrayComponent");
                // Second guard for when the mutex is absent but other processes with this name are
                // running; the count includes this process, so only more than one means another
                // copy exists.
                if (processes.Count() > 1)
                {
                    return;
                }
                // Created with initiallyOwned false, so the mutex is never acquired; only the
                // existence of the name matters, and later launches test for it with
                // TryOpenExisting.
                mutex = new(false, "CCUSystrayComponentMutex");

                // The handlers are attached before Application.Run so that exceptions raised by
                // the context and its windows are logged.
                Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

                Application.EnableVisualStyles();
                // Must be called before any window is created, or WinForms throws.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new SystrayApplicationContext());

                // Reached only after the message loop ends, and releases this process's handle on
                // the named mutex.
                mutex.Close();
            }
        }

        private static void TaskScheduler_UnobservedTaskException(object? sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            LogCtrl.TraceMessageProgramData($"Task UnobservedTaskException ： {e.Exception}");
            // After logging, the exception is marked observed so the runtime treats it as handled
            // and does not escalate it.
            e.SetObserved();
        }

        /// <summary>
        /// Because a handler is attached, UI-thread exceptions come here instead of the default
        /// error dialog, and the message loop keeps running after they are logged.
        /// </summary>
        private static void Application_ThreadException(object? sender, System.Threading.ThreadExceptionEventArgs e)
        {
            LogCtrl.TraceMessageProgramData($"UI ThreadException： {e.Exception}");
        }

        private static void CurrentDomain_UnhandledException(object? sender, UnhandledExceptionEventArgs e)
        {
            // Only logs; the process still terminates after this event. An exception object that
            // is not an Exception logs as empty text.
            LogCtrl.TraceMessageProgramData($"UnhandledException： {e.ExceptionObject as Exception}");
        }
    }

    /// <summary>
    /// Plain data holder: every member is a public nullable string field except
    /// GPU_WhisperModeSupport, a bool that defaults to false. Nothing here parses or validates the
    /// values.
    /// </summary>
    public class MyRamFan1p5
    {
        public string? OperatingMode;
        public string? GamingProfileIndex;
        public string? OfficeProfileIndex;
        public string? TurboProfileIndex;
        public string? FanBoostEnable;
        public string? FAN_FanSwitchSpeedEnabled;
        public string? FAN_FanSwitchSpeed;
        public string? FAN_SafetyProtectNotify;
        public string? FAN_SafetyProtect;
        public string? CPU_PL1;
        public string? CPU_PL1Maximum;
        public string? CPU_PL2;
        public string? CPU_PL2Maximum;
        public string? CPU_PL4;
        public string? CPU_PL4Maximum;
        public string? CPU_CoreVoltage;
        public string? CPU_CoreVoltageMaximum;
        public string? CPU_OffsetCoreVoltage;
        public string? CPU_OffsetCoreVoltageMaximum;
        public string? CPU_TccOffsetSwitch;
        public string? CPU_TccOffsetMaximum;
        public string? CPU_TccOffset;
        public string? CPU_OfficePowerSettingMode;
        public string? GPU_CoreClockOffset;
        public string? GPU_CoreClockOffsetMaximum;
        public string? GPU_MemoryClockOffset;
        public string? GPU_MemoryClockOffsetMaximum;
        public string? GPU_TargetTemperature;
        public string? GPU_TargetTemperatureMaximum;
        public string? GPU_TargetTemperatureMinimum;
        public string? GPU_ConfigurableTGPSwitch;
        public string? GPU_ConfigurableTGPTarget;
        public string? GPU_ConfigurableTGPMaximum;
        public string? GPU_ConfigurableTGPMinimum;
        public string? GPU_DynamicBoostSwitch;
        public string? GPU_DynamicBoost;
        public string? GPU_DynamicBoostMaximum;
        public string? GPU_DynamicBoostMinimum;
        public bool GPU_WhisperModeSupport;
        public string? GPU_WhisperModeSwitch;
        public string? GPU_WhisperModeSetting;
        public string? GPU_WhisperModeMinFps_QUIETER;
        public string? GPU_WhisperModeMinFps_QUIET;
        public string? GPU_WhisperModeMinFps_BALANCED;
        public string? GPU_WhisperModeMinFpsMaximum;
        public string? GPU_WhisperModeMinFpsMinimum;
        public string? CPU_AmdSPL;
        public string? CPU_AmdSPPT;
        public string? CPU_AmdFPPT;
        public string? Cpu_AmdTccTarget;
        public string? CPU_AmdOverClockSupport;
        public string? CPU_AmdCoreFreq;
        public string? CPU_AmdCoreFreqMaximum;
        public string? CPU_AmdCoreVoltage;
        public string? CPU_AmdCoreVoltageMaximum;
        public string? MEM_MemoryOverClockSwitch;
        public string? BSOD_DefaultNotify;
        public string? BSOD_TimestampRestored;
        public string? MEM_MemoryOverClockSupport;
        public string? PowerMode;
    }
}
