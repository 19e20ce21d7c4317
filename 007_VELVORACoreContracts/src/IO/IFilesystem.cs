namespace VELVORA.Core.Contracts.IO
{
    using System.IO;

    /// <summary>
    /// The filesystem.
    /// </summary>
    public interface IFilesystem
    {
        /// <summary>The copy directory.</summary>
        /// <param name="sourceDir">The source directory.</param>
        /// <param name="destinationDir">The destination directory.</param>
        /// <param name="recursive">The recursive.</param>
        void CopyDirectory(string sourceDir, string destinationDir, bool recursive);
        
        /// <summary>The delete directory.</summary>
        /// <param name="sourceDir">The source directory.</param>
        /// <param name="recursive">The recursive.</param>
        void DeleteDirectory(string sourceDir, bool recursive=true);

        /// <summary>
        /// Copies a file with overwrite parameter
        /// </summary>
        /// <param name="path">
        /// </param>
        /// <param name="str">
        /// The str.
        /// </param>
        void Copy(string path, string str, bool overwrite = false);

        /// <summary>The file copy.</summary>
        /// <param name="file">The file.</param>
        /// <param name="targetFilePath">The targetfile path.</param>
        /// <param name="overwrite">The overwrite.</param>
        void CopyTo(FileInfo file, string targetFilePath, bool overwrite = false);

        /// <summary>
        /// Creates a directory
        /// </summary>
        /// <param name="path">
        /// </param>
        void CreateDirectory(string path);

        /// <summary>The create file.</summary>
        /// <param name="destFileNamePath">The dest file name path.</param>
        void CreateFile(string destFileNamePath);

        /// <summary>The delete file.</summary>
        /// <param name="filePath">The file path.</param>
        void DeleteFile(string filePath);

        /// <summary>The directory exists.</summary>
        /// <param name="di">The di.</param>
        /// <returns>The <see cref="bool" />.</returns>
        bool DirectoryExists(DirectoryInfo di);

        /// <summary>The directory exists.</summary>
        /// <param name="path">The path.</param>
        /// <returns>The <see cref="bool" />.</returns>
        bool DirectoryExists(string path);

        /// <summary>The file exists.</summary>
        /// <param name="path">The path.</param>
        /// <returns>The <see cref="bool" />.</returns>
        bool FileExists(string path);
    }
}
