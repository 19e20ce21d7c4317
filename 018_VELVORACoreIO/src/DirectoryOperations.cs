/*
 * Deletes directories after asking the user, and copies trees recursively without ever overwriting
 * existing files. The copy methods return true when at least one file was copied anywhere in the
 * tree.
 */
using System;
using VELVORA.Core.Contracts;
using System.IO;

namespace VELVORA.Core.IO
{
    public class DirectoryOperations
    {
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public DirectoryOperations(Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
        }

        public bool DeleteDirectory(string path)
        {
            // A path that does not exist returns false without asking.
            if (!DateiInfoOperations.ExistPath(path))
                return false;
            if (!QuestionDirectoryDelete(path))
                return false;
            // Recursive delete removes all files and subfolders.
            Directory.Delete(path, true);
            return true;
        }
        private bool QuestionDirectoryDelete(string pfad)
        {
            var question = $"Möchten Sie das Verzeichnis \"{pfad}\" und enthaltene Dateien und Unterordner wirklich löschen?";
            // Only an explicit true answer lets the deletion go ahead.
            return userCommunicator.Value.QuestionCancel("Verzeichnis löschen", question) == true;
        }
        
        public static bool CopyDirectoryFromTo(string sourceDirectory, string destinationDirectory)
        {
            bool ret = false;
            // Creates missing parent folders and does nothing if the folder already exists.
            Directory.CreateDirectory(destinationDirectory);

            // Ensure trailing backslash or add backslash to source directory
            if (!sourceDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                sourceDirectory += Path.DirectorySeparatorChar;
            }

            // Copy files from source directory
            ret = ret | CopyFilesFromTo(sourceDirectory, destinationDirectory);

            // Recursively copy directories of source directory
            foreach (string srcDirectoryPath in Directory.GetDirectories(sourceDirectory))
            {
                string folderName = Path.GetFileName(srcDirectoryPath);
                string destDirectoryPath = Path.Combine(destinationDirectory, folderName);
                // The non-short-circuit | still recurses into every subfolder and keeps true once
                // any level copied something, e.g. false | true = true.
                ret = ret | CopyDirectoryFromTo(srcDirectoryPath, destDirectoryPath);
            }

            return ret;
        }

        public static bool CopyFilesFromTo(string sourceDirectory, string destinationDirectory)
        {
            var ret = false;
            // copy files
            foreach (string srcFilePath in Directory.GetFiles(sourceDirectory))
            {
                string filename = Path.GetFileName(srcFilePath);
                string destFilePath = Path.Combine(destinationDirectory, filename);

                // Existing destination files are left untouched and do not count as copied.
                if (!File.Exists(destFilePath))
                {
                    File.Copy(srcFilePath, destFilePath);
                    ret = true;
                }
            }
            return ret;
        }

        public static bool CreateDirectoryAndFileIfNotExists(string filePath)
        {
            var file = new FileInfo(filePath);
            // An existing file returns false and nothing is changed.
            if (file.Exists)
                return false;

            // Creates any missing parent folders.
            file.Directory.Create();
            // Creates an empty file and disposes the stream at once so no handle stays open.
            file.Create().Dispose();
            return true;
        }
    }
}
