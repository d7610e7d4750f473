/*
 * Wraps Newtonsoft.Json to read app-packaged JSON files into string dictionaries and to convert
 * values to and from JSON text. LoadFromJsonAsync reads the file's text through the Windows
 * storage API, then deserializes that text into a string-to-string dictionary. The async
 * conversion variants run the same work on a thread-pool task. Three of the four conversion
 * methods catch exceptions and return default or null instead.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;

namespace UWP_Refactor.Helpers
{
    public static class Json
    {
        public static async Task<Dictionary<string, string>> LoadFromJsonAsync(Uri JsonFile)
        {
            var fileContent = await DeserializeFileAsync(JsonFile);
            // A missing file gives null here, so the caller gets null rather than an exception.
            if (fileContent != null)
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(fileContent);
            }
            return null;
        }
        private static async Task<String> DeserializeFileAsync(Uri fileName)
        {
            try
            {
                StorageFile sampleFile;

                sampleFile = await Windows.Storage.StorageFile.GetFileFromApplicationUriAsync(fileName);

                return await Windows.Storage.FileIO.ReadTextAsync(sampleFile);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file becomes null; any other exception from opening or reading
                // the file still reaches the caller.
                return null;
            }
        }
        public static T ToObject<T>(string value)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(value);
            }
            catch
            {
                // Malformed JSON or a type mismatch becomes default(T), for example null for a
                // class or 0 for int.
                return default(T);
            }
        }
        public static string Stringify(object value)
        {
            // Unlike the other conversion methods, this one does not catch serialization errors.
            return JsonConvert.SerializeObject(value);
        }
        public static async Task<T> ToObjectAsync<T>(string value)
        {
            try
            {
                return await Task.Run(() => JsonConvert.DeserializeObject<T>(value));
            }
            catch
            {
                return default(T);
            }
        }
        public static async Task<string> StringifyAsync(object value)
        {
            try
            {
                return await Task.Run(() => JsonConvert.SerializeObject(value));
            }
            catch
            {
                // Any serialization failure gives null instead of throwing.
                return null;
            }
        }
    }
}
