/*
 * Reads and writes INI entries through the Win32 private-profile functions. The file name is
 * always resolved against the directory of the executing assembly.
 */
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
namespace MyNORREVANSERVICE.Helpers
{
    public class SetupIniIP
    {
        private static string assemblyFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
        private string assemblyDirPath = Path.GetDirectoryName(assemblyFilePath);
        public string path;
        #region 【API函數】
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        #endregion

        public void IniWriteValue(string Section, string Key, string Value, string inipath)
        {
            // inipath is appended after a backslash, so "cfg.ini" becomes "<assembly
            // dir>\cfg.ini". The API's return value is ignored, so a failed write goes unreported.
            WritePrivateProfileString(Section, Key, Value, assemblyDirPath + @"\" + inipath);
        }

        // 讀取INI檔案中的IP的Value部分  
        public string IniReadValue(string Section, string Key, string inipath)
        {
            // The buffer holds 255 characters, so longer values come back cut short. A missing
            // section, key or file yields the "" default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, assemblyDirPath + @"\" + inipath);
            return temp.ToString();
        }
    }
}
