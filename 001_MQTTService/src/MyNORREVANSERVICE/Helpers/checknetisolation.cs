/*
 * Manages a loopback exemption for one fixed AppContainer SID by running CheckNetIsolation.exe
 * hidden, with its output redirected. Check lists the current exemptions and adds the SID only
 * when the listing lacks it. Remove deletes the SID. Both write an event-log entry.
 */
using System;
using System.Diagnostics;

namespace MyNORREVANSERVICE.Helpers
{
    class checknetisolation
    {
        private static string m_AppContainerSID = "S-1-15-2-2104469090-2187616382-4193323391-947965781-954331920-920162220-2634641698";
        public static void Check()
        {
            Process process = new Process();
            ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
            myProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            myProcessStartInfo.FileName = "CheckNetIsolation.exe";
            process.StartInfo = myProcessStartInfo;
            myProcessStartInfo.Arguments = "LoopbackExempt -s";
            myProcessStartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            string strRst;
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe. The 5000 ms wait returns quietly if the tool is still running.
            strRst = process.StandardOutput.ReadToEnd();
            process.WaitForExit(5000);
            if (!strRst.Contains(m_AppContainerSID))
            {
                // The arguments change on the same StartInfo object the Process holds, so this
                // second Start runs the add command.
                myProcessStartInfo.Arguments = "LoopbackExempt -a -p=" + m_AppContainerSID;
                process.Start();
                process.WaitForExit(5000);
                // The success message is logged whatever the tool's exit code.
                EventLog.WriteEntry("Service1Installer before install check", "Add SID into LoopbackExempt OK.");
            }
            else
            {
                EventLog.WriteEntry("Service1Installer before install check", "App SID has been added into LoopbackExempt.");

            }
        }

        public static void Remove()
        {
            Process process = new Process();
            ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
            myProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            myProcessStartInfo.FileName = "CheckNetIsolation.exe";
            process.StartInfo = myProcessStartInfo;
            myProcessStartInfo.Arguments = "LoopbackExempt -d -p=" + m_AppContainerSID;
            myProcessStartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            // The code neither reads the output nor waits for exit, so the log entry is written as
            // soon as the tool starts.
            process.Start();


            EventLog.WriteEntry("Service1Installer before uninstall", "Remove SID from LoopbackExempt OK.");
        }
    }
}
