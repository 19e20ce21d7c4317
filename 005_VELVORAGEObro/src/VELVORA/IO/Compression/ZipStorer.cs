using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace VELVORA.IO.Compression
{
    /// <summary>
    /// Writes and reads zip files, on the framework's ZipArchive.
    /// </summary>
    public class ZipStorer : IDisposable
    {
        public enum Compression : ushort
        {
            Store = 0,
            Deflate = 8
        }

        /// <summary>
        /// An entry of the archive's central directory.
        /// </summary>
        public struct ZipFileEntry
        {
            public Compression Method;
            public string FilenameInZip;
            public long FileSize;
            public long CompressedSize;
            public DateTime ModifyTime;

            public override string ToString() => FilenameInZip;
        }

        private readonly ZipArchive archive;

        private ZipStorer(ZipArchive archive)
        {
            this.archive = archive;
        }

        /// <summary>
        /// Creates a new zip file (an existing one is replaced). The archive comment is not written.
        /// </summary>
        public static ZipStorer Create(string filename, string comment)
        {
            return new ZipStorer(new ZipArchive(File.Create(filename), ZipArchiveMode.Create));
        }

        public static ZipStorer Open(string filename, FileAccess access)
        {
            FileStream stream = new FileStream(filename, FileMode.Open, access == FileAccess.Read ? FileAccess.Read : FileAccess.ReadWrite);
            return new ZipStorer(new ZipArchive(stream, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update));
        }

        /// <summary>
        /// Adds the file pathname under the name filenameInZip; the entry comment is not written.
        /// </summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            ZipArchiveEntry entry = archive.CreateEntry(filenameInZip, method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (Stream ziel = entry.Open())
            using (FileStream quelle = File.OpenRead(pathname))
            {
                quelle.CopyTo(ziel);
            }
        }

        public List<ZipFileEntry> ReadCentralDir()
        {
            List<ZipFileEntry> result = new List<ZipFileEntry>();
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                result.Add(new ZipFileEntry
                {
                    FilenameInZip = entry.FullName,
                    FileSize = entry.Length,
                    CompressedSize = entry.CompressedLength,
                    Method = entry.CompressedLength == entry.Length ? Compression.Store : Compression.Deflate,
                    ModifyTime = entry.LastWriteTime.DateTime
                });
            }
            return result;
        }

        /// <summary>
        /// Writes the entry to the file filename (replacing it); false when the archive holds no such entry.
        /// </summary>
        public bool ExtractFile(ZipFileEntry zfe, string filename)
        {
            ZipArchiveEntry entry = archive.GetEntry(zfe.FilenameInZip);
            if (entry == null)
                return false;
            string verzeichnis = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(verzeichnis))
                Directory.CreateDirectory(verzeichnis);
            using (Stream quelle = entry.Open())
            using (FileStream ziel = File.Create(filename))
            {
                quelle.CopyTo(ziel);
            }
            File.SetLastWriteTime(filename, entry.LastWriteTime.DateTime);
            return true;
        }

        public void Close()
        {
            archive.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
