/*
 * Lines carry the local time in the sortable "s" format. The static lock serializes writers inside
 * this process only, so other processes appending to the same file are not held back.
 */
using System;
using System.IO;

namespace SystrayComponent.Helpers
{
    /// <summary>
    /// Appends a line to &lt;local app data&gt;\&lt;source&gt;\log.txt; a failed write is dropped.
    /// </summary>
    public static class StorageExtensions
    {
        private static readonly object logLock = new object();

        public static void WriteLog(string source, string message)
        {
            try
            {
                // The path is built outside the lock; only folder creation and the append are
                // serialized.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), source);
                lock (logLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "log.txt"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
