using System;
using System.IO;
using System.Threading.Tasks;

namespace UWP_Refactor.Helpers
{
    /// <summary>
    /// Keeps each setting as an XML file named after its key in the Settings folder that
    /// Utility.CheckingDir creates under the user profile.
    /// </summary>
    public static class SettingsStorageExtensions
    {
        static string PathOf(string key)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Settings", key + ".xml");
        }

        /// <summary>
        /// A key never saved, or a file that cannot be read, gives default(T).
        /// </summary>
        public static async Task<T> ReadAsync<T>(string key)
        {
            try
            {
                return await Task.Run(()
                    => File.Exists(PathOf(key)) ? Utility.Deserialize<T>(File.ReadAllText(PathOf(key))) : default(T));
            }
            catch
            {
                return default(T);
            }
        }

        public static async Task SaveAsync<T>(string key, T value)
        {
            Utility.CheckingDir();
            await Task.Run(()
                => File.WriteAllText(PathOf(key), Utility.Serialize(value)));
        }
    }
}
