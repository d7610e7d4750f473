/*
 * Installs and removes a Windows service that runs as LocalSystem and starts automatically, with
 * handlers on each install and uninstall event. The constructor wires the installers first and
 * then adds a firewall exception for the running assembly. After install, the service is started
 * and a batch file beside the assembly is launched through a helper. Before install, processes
 * named after the UnRegedit entries are killed, a loopback exemption is ensured, and an
 * uninstaller found in the registry is run silently. Before uninstall, each listed program is run
 * with "-u", the service's processes are killed and the exemption is dropped; after uninstall,
 * they are killed again and the firewall entry is removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;
using MQTTnet;
using NetFwTypeLib;

namespace MQTTService
{
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        const string GCUService = "MyControlCenter\\GCUService";
        const string GamingCenter = "GamingCenter";
        const string ControlCenter = "ControlCenter";
        const string GamingCenterTray = "GamingCenterTray";
        const string ControlCenterTray = "ControlCenterTray";

        string currentPath;

        /// <summary>
        /// Paths relative to the install directory. Before install, only the segment after the last
        /// backslash is used as a process name.
        /// </summary>
        List<string> UnRegedit = new List<string>
        {
            GCUService,
            GamingCenter,
            ControlCenter,
            GamingCenterTray,
            ControlCenterTray
        };

        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;
        public ProjectInstaller()
        {
            // InitializeComponent must run first because SetupWindowsFirewall reads
            // serviceInstaller1.ServiceName, which is null until then.
            InitializeComponent();
            SetupWindowsFirewall();
            string assemblyFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            currentPath = Path.GetDirectoryName(assemblyFilePath);
        }

        /// <summary>
        /// Uses the COM firewall manager to authorize the executing assembly for all address scopes
        /// in the current profile. If a ProgID is missing, GetTypeFromProgID returns null and
        /// CreateInstance throws. That failure, like any other, is written to the event log and not
        /// rethrown.
        /// </summary>
        void SetupWindowsFirewall()
        {
            try
            {
                Type NetFwMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr", false);
                INetFwMgr fwMgr = (INetFwMgr)Activator.CreateInstance(NetFwMgrType);

                Type authAppType = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication", false);
                INetFwAuthorizedApplication app = (INetFwAuthorizedApplication)Activator.CreateInstance(authAppType);
                app.Name = serviceInstaller1.ServiceName;
                app.Enabled = true;
                app.ProcessImageFileName = Assembly.GetExecutingAssembly().Location;
                app.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                fwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(app);
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("Service1Installer", ex.ToString());
            }
        }

        /// <summary>
        /// Removes the entry through the current profile's AuthorizedApplications.Remove; any
        /// failure is only logged.
        /// </summary>
        void RemoveWindowsFirewall()
        {
            try
            {
                Type NetFwMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr", false);
                INetFwMgr fwMgr = (INetFwMgr)Activator.CreateInstance(NetFwMgrType);
                fwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(serviceInstaller1.ServiceName);
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("Service1Installer", ex.ToString());
            }
        }

        /// <summary>
        /// ORs bit 256 into the service's Type registry value and keeps the other bits, so a Type
        /// of 16 becomes 272. It throws if the service key is absent.
        /// </summary>
        private void SetServiceTable(string ServiceName)
        {
            RegistryKey rkey = Registry.LocalMachine;
            string servicePath = @"SYSTEM\CurrentControlSet\Services\" + ServiceName;
            RegistryKey rkeyServicePath = rkey.OpenSubKey(servicePath, true);
            int tableValue = (int)rkeyServicePath.GetValue("Type");
            rkeyServicePath.SetValue("Type", tableValue | 256);
        }


        /// <summary>
        /// Every exception is swallowed silently. If a Kill throws, the firewall removal after the
        /// loop is skipped.
        /// </summary>
        private void ServiceInstaller1_AfterUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(serviceInstaller1.ServiceName);
                for (int i = 0; i < processes.Count(); i++)
                {
                    processes[i].Kill();
                }
                RemoveWindowsFirewall();
            }
            catch
            {

            }
        }

        /// <summary>
        /// If Start throws, the batch-file launch is skipped and the exception is logged.
        /// </summary>
        private void serviceInstaller1_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                // Pauses two seconds before connecting to the freshly installed service.
                Thread.Sleep(2000);
                ServiceController Mysc = new ServiceController(serviceInstaller1.ServiceName);
                if (Mysc != null)
                {
                    Mysc.Start();
                }
                
                string SetupGCUClient = currentPath + @"\SetupClientApp.bat";
                MyNORREVANSERVICE.CreateProcessAsUserWrapper.LaunchChildProcess(SetupGCUClient);
            }
            catch (Exception ec)
            {
                EventLog.WriteEntry("Service1Installer afterinstall log ", ec.ToString());
            }
        }

        /// <summary>
        /// Copies the driver file that sits beside the assembly into the Sysnative folder when it
        /// is not already there. It returns true if it copied the file or found it present, and
        /// false when it has no file to use or on any exception.
        /// </summary>
        bool SmioSysCheck()
        {

            try
            {
                var SmioFilePath = new FileInfo(currentPath +@"\SparkIO.SYS");
                EventLog.WriteEntry("ServiceInstaller current Directory", SmioFilePath.Directory.FullName);

                // The target path is always built under Windows\Sysnative, whatever the OS
                // bitness, unlike NativeSystemPath.
                string Sys32path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), @"Sysnative") + @"\" + SmioFilePath.Name;
                if (SmioFilePath.Exists && (!System.IO.File.Exists(Sys32path)))
                {
                    EventLog.WriteEntry("Service1Installer copy to System32", Sys32path);
                    SmioFilePath.CopyTo(Sys32path, true);
                    return true;
                }
                else
                {
                    if (File.Exists(Sys32path))
                    {
                        EventLog.WriteEntry("Service1Installer have smio ", Sys32path);
                        return true;
                    }
                    EventLog.WriteEntry("Service1Installer no smio ", Sys32path);
                    return false;
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("Service1Installer", ex.ToString());
            }
            return false;


        }

        /// <summary>
        /// Returns the Windows\Sysnative alias on a 64-bit OS, otherwise the System folder.
        /// </summary>
        private static string NativeSystemPath
        {
            get
            {
                if (System.Environment.Is64BitOperatingSystem)
                    return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), @"Sysnative");
                else
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            }
        }

        /// <summary>
        /// Each program is started without waiting, so it may still be running when the kill loop
        /// and exemption removal follow. Any exception skips the remaining steps and is logged.
        /// </summary>
        private void serviceInstaller1_BeforeUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                EventLog.WriteEntry("Service1Installer before uninstall", "Registry_DELETE");

                foreach (string path in UnRegedit)
                {
                    Process Registry_DELETE = Process.Start(new ProcessStartInfo()
                    {
                        FileName = currentPath + @"\" + path,
                        Arguments = "-u",
                    });
                }

                EventLog.WriteEntry("Service1Installer before uninstall", serviceInstaller1.ServiceName);
                Process[] processes = Process.GetProcessesByName(serviceInstaller1.ServiceName);
                for (int i = 0; i < processes.Count(); i++)
                {
                    processes[i].Kill();
                }
                MyNORREVANSERVICE.Helpers.checknetisolation.Remove();
            }
            catch (Exception ec)
            {
                EventLog.WriteEntry("Service1Installer before uninstall", ec.ToString());
            }

        }

        /// <summary>
        /// Three steps: the first and last each have their own try block. Check sits outside both,
        /// so an exception there leaves this handler and the registry uninstall step is never
        /// reached.
        /// </summary>
        private void serviceInstaller1_BeforeInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                Process[] processes;
                foreach (string pathstring in UnRegedit)
                {
                    processes = Process.GetProcessesByName(pathstring.Split('\\').Last());

                    for (int i = 0; i < processes.Count(); i++)
                    {
                        processes[i].Kill();
                    }
                }

            }
            catch (Exception ec)
            {
                EventLog.WriteEntry("Service1Installer before install check", ec.ToString());
            }

            MyNORREVANSERVICE.Helpers.checknetisolation.Check();

            try
            {
                var ExeName = "{B62409AB-421C-4004-BDFA-2CE25BDC9EFF}_is1";
                var FileSearchPath = @"\Microsoft\Windows\CurrentVersion\Uninstall";
                var UninstallString = "UninstallString";
                var ExePath = "C:\\Program Files\\OEM\\GamingCenter\\unins000.exe";
                // Reads the uninstall keys through the 64-bit registry view. A missing key makes
                // OpenSubKey return null, and the chained call then throws into the catch below.
                if (Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey("SOFTWARE"+ FileSearchPath).GetSubKeyNames().Contains(ExeName))
                {
                    // A 64-bit OS reads the native key; otherwise the WOW6432Node path is read
                    // through the 64-bit view. GetValue defaults to "", and Process.Start then
                    // throws on the empty path, which is logged.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        ExePath = (string)Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey("SOFTWARE" + FileSearchPath + "\\" + ExeName).GetValue(UninstallString, "");
                        EventLog.WriteEntry("Service1Installer before install Is64BitOperatingSystem", ExePath);

                    }
                    else
                    {
                        ExePath = (string)Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(@"SOFTWARE\WOW6432Node" + FileSearchPath + "\\" + ExeName).GetValue(UninstallString, "");
                        EventLog.WriteEntry("Service1Installer before install Is32BitOperatingSystem", ExePath);
                    }
                    Process GraUnin = Process.Start(new ProcessStartInfo()
                    {
                        FileName = ExePath,
                        Arguments = @" /NORESTART /verysilent",
                    });

                    // Waits a fixed three seconds instead of waiting for the uninstaller process
                    // to exit.
                    Thread.Sleep(3000);
                }
                
            }
            catch (Exception ec)
            {
                EventLog.WriteEntry("Service1Installer before install", ec.ToString());
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the LocalSystem account, the automatic start mode and the service name, attaches
        /// the four event handlers, and adds both installers to Installers.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.Description = "GCUBridge";
            this.serviceInstaller1.DisplayName = "GCUBridge";
            this.serviceInstaller1.ServiceName = "GCUBridge";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_AfterInstall);
            this.serviceInstaller1.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_BeforeInstall);
            this.serviceInstaller1.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_BeforeUninstall);
            this.serviceInstaller1.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.ServiceInstaller1_AfterUninstall);
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
        }
    }
}
