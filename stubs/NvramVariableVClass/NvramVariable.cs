// Stand-in for the firmware (UEFI/NVRAM) variable library: no firmware here, so each value written
// is kept in memory under its name, where a caller can read it back.
using System;
using System.Collections.Concurrent;

namespace NvramVariableVClass
{
    public static class NvramVariable
    {
        static readonly ConcurrentDictionary<string, object> vars = new ConcurrentDictionary<string, object>();

        public static void SetFwVarsBuf(string name, byte value) { vars[name] = value; }

        public static void SetFwVarsBuf(string name, UInt16 value) { vars[name] = value; }

        public static void SetFwVarsBuf(string name, UInt32 value) { vars[name] = value; }

        public static object GetFwVarsBuf(string name)
        {
            object value;
            return vars.TryGetValue(name, out value) ? value : null;
        }
    }
}
