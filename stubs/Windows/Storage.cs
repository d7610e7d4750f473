// Stand-in for Windows.Storage: a file of the app's own folder (ms-appx:///<path> is the program's folder).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Storage
{
    public class StorageFile
    {
        public string Path { get; private set; }

        public static Task<StorageFile> GetFileFromApplicationUriAsync(Uri uri)
        {
            // The URI scheme is ignored here, while Windows accepts only ms-appx and ms-appdata
            // URIs.
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file is not in the app's folder.", path);
            }
            return Task.FromResult(new StorageFile { Path = path });
        }
    }

    public static class FileIO
    {
        public static Task<string> ReadTextAsync(StorageFile file)
        {
            return Task.FromResult(File.ReadAllText(file.Path));
        }
    }
}
