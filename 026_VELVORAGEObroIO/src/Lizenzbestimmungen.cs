/*
 * Tracks whether the current user has opened the licence terms PDF in its present form. The path
 * is fixed at construction from the licence manager's LizenzDateiDirectory. Open launches the PDF
 * and stores a SHA-256 hash of its content in the user registry. HasUserSeen compares that stored
 * hash with the hash of the current file, so replacing the PDF makes it count as unseen again.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Contracts.IO;
using System.Diagnostics;
using System.IO;

namespace VELVORA.GEObüro.IO
{
    public class Lizenzbestimmungen
    {
        private string filePath;

        private const string RegistryNameLizenzbestimmung = "Lizenzbestimmungen";

        public Lizenzbestimmungen(ILizenzManager lizenzManager)
        {
            filePath = GetLizenzbestimmungenPdfPath(lizenzManager);
        }

        private string GetLizenzbestimmungenPdfPath(ILizenzManager lizenzManager)
        {
            return Path.Combine(lizenzManager.LizenzDateiDirectory, "Lizenzbestimmungen.pdf");
        }

        public bool Exist()
        {
            return File.Exists(filePath);
        }

        public void Open()
        {
            Process.Start(filePath);
            // The hash is taken from the same file that was just started, so the stored value
            // matches the version opened.
            var hash = GetHashOrNull();
            GEObüroRegistry.SetUserValue(RegistryNameLizenzbestimmung, hash);
        }

        public string GetHashOrNull()
        {
            if (!Exist())
                return null;

            return Sha256.ToHash(File.ReadAllText(filePath));
        }

        public bool HasUserSeen()
        {
            var lastUserHash = GEObüroRegistry.GetUserValue<string>(RegistryNameLizenzbestimmung);
            var currentHash = GetHashOrNull();
            return UserSeenThisLizenzbestimmungen(lastUserHash, currentHash);
        }

        private bool UserSeenThisLizenzbestimmungen(string currentLizenzHash, string newLizenzHash)
        {
            // A missing file always counts as unseen, even though a stored null would equal the
            // null current hash.
            return newLizenzHash != null && currentLizenzHash == newLizenzHash;
        }
    }
}
