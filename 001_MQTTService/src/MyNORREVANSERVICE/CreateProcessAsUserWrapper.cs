/*
 * Starts a program from the service in the active console session. It takes the logged-on user's
 * token for that session and runs the path through cmd.exe /c on the interactive desktop, with the
 * path's folder as the working directory. It frees every handle it received and returns only
 * whether the process was created, without waiting for it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MyNORREVANSERVICE
{
    //Starts a program from the service (SYSTEM) as the user of the active console session, on that user's desktop
    class CreateProcessAsUserWrapper
    {
        /// <summary>
        /// Field order and types follow the Win32 STARTUPINFO; Unicode marshalling matches the
        /// wide-character CreateProcessAsUser import.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct STARTUPINFO
        {
            public int cb;
            public string lpReserved, lpDesktop, lpTitle;
            public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
            public short wShowWindow, cbReserved2;
            public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct PROCESS_INFORMATION
        {
            public IntPtr hProcess, hThread;
            public int dwProcessId, dwThreadId;
        }

        [DllImport("kernel32.dll")]
        static extern uint WTSGetActiveConsoleSessionId();
        [DllImport("wtsapi32.dll", SetLastError = true)]
        static extern bool WTSQueryUserToken(uint sessionId, out IntPtr token);
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CreateProcessAsUser(IntPtr hToken, string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes,
            bool bInheritHandles, uint dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr handle);

        public static bool LaunchChildProcess(string path)
        {
            IntPtr token;
            // WTSQueryUserToken needs the caller to run as LocalSystem and fails when no user is
            // logged on to the console session, so the method returns false without starting
            // anything.
            if (!WTSQueryUserToken(WTSGetActiveConsoleSessionId(), out token))
            {
                return false;
            }
            STARTUPINFO si = new STARTUPINFO();
            // CreateProcessAsUser reads cb as the size of the structure, so it must hold the
            // marshalled size.
            si.cb = Marshal.SizeOf(si);
            si.lpDesktop = @"winsta0\default";
            PROCESS_INFORMATION pi;
            bool result = CreateProcessAsUser(token, null, "cmd.exe /c \"" + path + "\"", IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, Path.GetDirectoryName(path), ref si, out pi);
            if (result)
            {
                // Closing these handles does not end the new process; it only releases the
                // service's references to it.
                CloseHandle(pi.hThread);
                CloseHandle(pi.hProcess);
            }
            // The token is closed whether or not the process was created.
            CloseHandle(token);
            return result;
        }
    }
}
