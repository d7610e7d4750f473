/*
 * Runs Newtonsoft.Json conversion inside Task.Run so callers can await it off the calling thread.
 */
using System.Threading.Tasks;

namespace UWP_Refactor.Helpers
{
	public static class Json
	{

        public static async Task<T> ToObjectAsync<T>(string value)
		{
            try
            {
                return await Task.Run(() 
                    => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value));
            }
            catch
            {
                // Any deserialization failure is swallowed here, so callers get default(T), which
                // is null for reference types.
                return default(T);
            }
		}

		public static async Task<string> StringifyAsync(object value)
		{
			return await Task.Run(()
				=> Newtonsoft.Json.JsonConvert.SerializeObject(value));
		}
	}
}
