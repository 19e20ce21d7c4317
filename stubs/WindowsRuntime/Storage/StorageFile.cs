// Stands in for the Windows Runtime (Windows.Storage.StorageFile): plain; a file on disk found by its path.
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage
{
    public sealed class StorageFile : IStorageItem
    {
        private StorageFile(string path)
        {
            Path = path;
        }

        public string Path { get; }
        public string Name => System.IO.Path.GetFileName(Path);

        /// <summary>Fails with FileNotFoundException when no file stands at the path.</summary>
        public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path)
        {
            return new Operation<StorageFile>(Task.Run(() => File.Exists(path) ? new StorageFile(path) : throw new FileNotFoundException(null, path)));
        }

        private sealed class Operation<T> : IAsyncOperation<T>
        {
            public Operation(Task<T> task)
            {
                Task = task;
            }

            public Task<T> Task { get; }
        }
    }
}
