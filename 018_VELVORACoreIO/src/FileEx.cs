namespace VELVORA.Core.IO
{
    using System;
    using System.IO;

    public class FileEx
    {
        /// <summary>
        /// Opens the specified file and copies its content to a byte array.
        /// </summary>
        /// <param name="filePath">File path to read from.</param>
        /// <returns>File contents in a byte array.</returns>
        public static byte[] ReadAllBytes(string filePath)
        {
            // ReadWrite sharing lets this read a file that another process still has open for
            // writing.
            using (var file = File.Open(filePath, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                // Convert.ToInt32 throws OverflowException for files of int.MaxValue bytes or
                // more.
                int dataLength = Convert.ToInt32(file.Length);
                var bytes = new Byte[dataLength];
                file.Read(bytes, 0, dataLength);

                return bytes;
            }
        }

        /// <summary>
        /// File.OpenWrite opens or creates, so checking a missing file leaves an empty one behind.
        /// Any exception gives false.
        /// </summary>
        public static bool IsFileWritable(string filename)
        {
            bool fileOkay = false;

            try
            {
                using (FileStream fileStream = File.OpenWrite(filename))
                {
                    fileStream.Close();
                    fileOkay = true;
                }
            }
            catch (Exception)
            {

            }
            return fileOkay;
        }
    }
}
