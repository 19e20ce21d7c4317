using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Lets only one GEObüro at a time run a step on the shared data (a database migration, the
    /// update of the Abrechnungsmodul files): it holds a lock file in the data directory until
    /// disposed. While another instance holds it, the constructor throws an IOException.
    /// </summary>
    public class UserLock : IDisposable
    {
        private const string LockFileName = "GEObüro.lock";
        private readonly FileStream lockFile;

        public UserLock(IGEObüroEinstellungen einstellungen)
        {
            lockFile = new FileStream(Path.Combine(DataDirectory.GetDataPath(), LockFileName), FileMode.OpenOrCreate,
                FileAccess.ReadWrite, FileShare.None, 1, FileOptions.DeleteOnClose);
        }

        public void Dispose()
        {
            lockFile.Dispose();
        }
    }
}
