/*
 * Compresses and decompresses files with gzip through temporary files with GUID names. For
 * compression, the output path is written only once the stream is complete.
 */
namespace VELVORA.Core.IO
{
    using System.IO;
    using System.IO.Compression;

    public class GZip
    {
        private const int BufferSize = 81920;

        public static string CompressToFile(string filePath, string outputFilePath, string tempFolder)
        {
            // A null or missing input returns null instead of throwing.
            if (filePath == null)
                return null;
            if (!File.Exists(filePath))
                return null;
            if (tempFolder == null)
                tempFolder = Path.GetTempPath();
            var tempFilePath = Path.Combine(tempFolder, System.Guid.NewGuid().ToString());
            // Read sharing is set to ReadWrite, so a file other processes are still writing can be
            // read.
            using (FileStream inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                using (FileStream outputStream = new FileStream(tempFilePath, FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.None))
                {
                    // Disposing the GZipStream first writes the gzip footer; leaveOpen false also
                    // closes the file stream.
                    using (var destinationStream = new GZipStream(outputStream, CompressionLevel.Optimal, false))
                    {
                        inputStream.CopyTo(destinationStream);
                    }
                }
            }
            // File.Move fails on an existing target, so an existing output is deleted first.
            if (File.Exists(outputFilePath))
                File.Delete(outputFilePath);

            File.Move(tempFilePath, outputFilePath);
            return outputFilePath;
        }

        public static string DecompressFile(string filePath, string tempFolder, bool overwriteOriginalFile = false)
        {
            if (filePath == null)
                return null;
            // Unlike CompressToFile, tempFolder has no default here and must be given.
            var outputFilePath = Path.Combine(tempFolder, System.Guid.NewGuid().ToString());
            using (FileStream inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var decompressedStream = new GZipStream(inputStream, CompressionMode.Decompress))
                {
                    using (FileStream outputStream = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, System.IO.FileShare.None))
                    {
                        byte[] buffer = new byte[BufferSize];
                        int bytesRead;
                        // Copies in 80 KB chunks until Read returns 0 at the end of the stream.
                        while ((bytesRead = decompressedStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outputStream.Write(buffer, 0, bytesRead);
                        }
                    }
                }
            }
            // When overwriting, the gzip original is replaced and its path is returned. Otherwise
            // the GUID temp file is returned, and the caller must handle it.
            if (overwriteOriginalFile)
            {
                File.Delete(filePath);
                File.Move(outputFilePath, filePath);
                outputFilePath = filePath;
            }

            return outputFilePath;
        }
    }
}
