/*
 * Looks up processes by name and keeps the array and its length. GetProcessCount reports the count
 * from the latest GetProcessByName call, or 0 before any call. Disposal clears the array, forces a
 * full garbage collection and closes PerformanceCounter shared resources.
 */
using System;
using System.Linq;
using System.Diagnostics;

namespace MyNORREVANSERVICE
{
    class ProcessManager : IDisposable
    {
        private Process[] Processes;
        private int processCount;

        /// <summary>
        /// The finalizer goes through the public Dispose, so it runs Dispose(true) as well.
        /// </summary>
        ~ProcessManager()
        {
            Dispose();
        }

        public Process[] GetProcessByName(string ApLastName)
        {
            Processes = Process.GetProcessesByName(ApLastName);
            processCount = Processes.Count();
            return Processes;
        }

        public int GetProcessCount() { return processCount; }

        #region IDisposable Support
        private bool disposedValue = false; // 偵測多餘的呼叫

        /// <summary>
        /// disposedValue makes every call after the first one do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Processes = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                PerformanceCounter.CloseSharedResources();
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
