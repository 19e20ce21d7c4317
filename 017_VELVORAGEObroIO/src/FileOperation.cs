/*
 * Static helpers that copy, mirror, move, back up and delete files and directories, mostly through
 * the shared Filesystem.Instance so that the file system can be swapped. Methods named Try check
 * their preconditions first and quietly do nothing or return false instead of failing when a
 * source is missing or a target already exists. Directory copies end in Filesystem.CopyDirectory.
 * Moves are a copy followed by TryDeleteDirectory, which clears read-only flags before deleting.
 */
using VELVORA.Core.Contracts.IO;
using System;
using System.IO;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Diese Klasse implementiert Dateioperationen.
    /// Alle Methoden sind enthalten, um Fehler abzufangen,
    /// wenn ein Quellverzeichnis nicht gefunden wird.
    /// Methoden mit dem Prefix 'TryCopy' müssen nicht 
    /// ein Zielverzeichnis finden.
    /// </summary>
    internal class FileOperation
    {
        /// <summary>
        /// Deletes destPath as a whole and then copies srcDir\dirName into destPath\dirName, or
        /// srcDir into destPath itself when dirName is empty. If the delete fails, the target still
        /// exists and TryCopyDir skips the copy.
        /// </summary>
        public static void MirrorDir( string srcDir, string dirName, string destPath )
        {
            TryDeleteDirectory( destPath );
            TryCopyDir( srcDir, dirName, destPath );
        }

        /// <summary>
        /// Creates an empty file only when none exists yet, so existing content is never truncated.
        /// </summary>
        public static void TryCreateFile( string srcDir, string fileName )
        {
            string filePath = GetDirPath( srcDir, fileName );

            if ( !Filesystem.Instance.FileExists( filePath ) )
            {
                Filesystem.Instance.CreateFile( filePath );
            }
        }

        /// <summary>
        /// Never overwrites: the copy runs only when the source file exists and the target file
        /// does not.
        /// </summary>
        public static void TryCopyFile( string srcDir, string fileName, string destPath )
        {
            string srcPath = GetDirPath( srcDir, fileName );
            string destFile = GetDirPath( destPath, fileName );

            if ( CanCopyFile( srcPath, destFile ) )
            {
                Filesystem.Instance.Copy( srcPath, destFile );
            }
        }

        /// <summary>
        /// Only the top level of srcPath is searched, and each match goes through TryCopyFile, so
        /// target files that already exist are kept.
        /// </summary>
        public static void TryCopyFiles( string srcPath, string searchPattern, string destPath )
        {
            if ( !Filesystem.Instance.DirectoryExists( srcPath ) )
                return;

            var dirInfo = new DirectoryInfo(srcPath);

            foreach ( var srcFile in dirInfo.GetFiles( searchPattern ) ) 
            {
                TryCopyFile(srcPath, srcFile.Name, destPath);
            }
        }

        /// <summary>
        /// Unlike TryCopyFiles, this overwrites existing target files.
        /// </summary>
        public static void CopyFiles( string srcPath, string searchPattern, string destPath )
        {
            if ( !Filesystem.Instance.DirectoryExists( srcPath ) )
                return;

            var dirInfo = new DirectoryInfo(srcPath);

            foreach ( var srcFile in dirInfo.GetFiles( searchPattern ) )
            {
                var destFilePath = Path.Combine( destPath, srcFile.Name );

                Filesystem.Instance.CopyTo( srcFile, destFilePath, true );
            }
        }

        /// <summary>
        /// Returns false only when dir is missing; otherwise it returns true, even when nothing
        /// matched.
        /// </summary>
        public static bool TryDeleteFiles( string dir, string pathWithWildcards )
        {
            if ( !Filesystem.Instance.DirectoryExists( dir ) )
                return false;

            // Any directory part of the pattern is dropped, so "C:\x\*.cat" becomes "*.cat" and is
            // searched only in dir.
            string name = Path.GetFileName( pathWithWildcards );

            foreach ( var catalog in Directory.EnumerateFiles( dir, name ) ) 
            {
                if ( Filesystem.Instance.FileExists( catalog ) )
                    Filesystem.Instance.DeleteFile( catalog );
            }

            return true;
        }

        /// <summary>
        /// Keeps one backup next to the file, for example "a.xml" becomes "a.xml.bak", and
        /// overwrites any earlier backup.
        /// </summary>
        public static void Backup( string targetDir, string filePath )
        {
            var path = Path.Combine( targetDir, filePath );

            if ( Filesystem.Instance.FileExists( path ) )
            {
                Filesystem.Instance.Copy( path, path + ".bak", true );
            }
        }

        /// <summary>
        /// Removes every trailing backslash, so "C:\data\\" becomes "C:\data".
        /// </summary>
        public static string RemoveBackslash( string srcPath )
        {
            return srcPath.TrimEnd(new[]{'\\'} );
        }

        /// <summary>
        /// With srcDir "C:\a", dirName "x", destDir "D:\b" and no destDirName, this copies "C:\a\x"
        /// to "D:\b\x". Returns false when the source is missing, or when the target exists and
        /// force is false.
        /// </summary>
        public static bool TryCopyDir( string srcDir, string dirName, string destDir, string destDirName = null, bool recursive = true, bool force = false )
        {
            // An empty dirName means srcDir and destDir are the directories themselves, and
            // destDirName is then ignored.
            var existsName = ExistsName( dirName );
            string srcPath = existsName ? GetDirPath( srcDir, dirName ) : srcDir;
            string destPath = existsName ? GetDirPath( destDir, destDirName ?? dirName ) : destDir;

            srcPath = RemoveBackslash( srcPath );
            destPath = RemoveBackslash( destPath );

            // With force set, an existing target is merged, and the default Filesystem overwrites
            // files that have the same name.
            if ( CanCopyDir( srcPath, destPath, force ) )
            {
                CopyDirectory( srcPath, destPath, recursive );
                return true;
            }

            return false;
        }

        private static bool ExistsName( string dirName )
        {
            return !string.IsNullOrEmpty( dirName );
        }

        private static bool CanCopyFile( string srcPath, string destPath )
        {
            return Filesystem.Instance.FileExists( srcPath )
                && !Filesystem.Instance.FileExists( destPath );
        }

        private static bool CanCopyDir( string srcPath, string destPath, bool ignoreDestExist = false )
        {
            return Filesystem.Instance.DirectoryExists( srcPath )
                && ( ignoreDestExist || !Filesystem.Instance.DirectoryExists( destPath ) );
        }

        private static string GetDirPath( string targetDir, string dirName )
        {
            return Path.Combine( targetDir, dirName );
        }

        /// <summary>
        /// Like TryCopyDir without force, this does nothing when the target directory already
        /// exists.
        /// </summary>
        public static void TryMoveDir( string srcPath, string destPath )
        {
            if ( CanCopyDir( srcPath, destPath ) )
            {
                MoveDirectory( srcPath, destPath, true );
            }
        }

        /// <summary>
        /// If deleting the source fails, the copy stays and the source remains as well.
        /// </summary>
        private static void MoveDirectory( string sourceDir, string destinationDir, bool recursive )
        {
            CopyDirectory( sourceDir, destinationDir, recursive );

            TryDeleteDirectory( sourceDir, recursive );
        }

        private static void CopyDirectory( string sourceDir, string destinationDir, bool recursive )
        {
            Filesystem.Instance.CopyDirectory( sourceDir, destinationDir, recursive );
        }

        /// <summary>
        /// A missing directory counts as success. Any exception while deleting returns false
        /// instead of being thrown.
        /// </summary>
        public static bool TryDeleteDirectory( string sourceDir, bool recursive = true )
        {
            if ( !Filesystem.Instance.DirectoryExists( sourceDir ) )
                return true;

            try
            {
                // Directory.Delete fails on read-only files, so the flags are cleared first.
                RemoveReadOnlyAttributes( sourceDir, recursive );
                Filesystem.Instance.DeleteDirectory( sourceDir, recursive );
                return true;

            }
            catch ( UnauthorizedAccessException )
            {
                //manche Verzeichnisse können auch von Admins nicht gelöscht werden, wir vermeiden die Fehlermeldung
                return false;
            }
            catch ( IOException )
            {
                return false;
            }
            catch ( Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// When recursive, this clears files in all subdirectories, then all subdirectories, then
        /// the directory itself. Errors are swallowed so that the delete is still attempted.
        /// </summary>
        private static void RemoveReadOnlyAttributes( string directory, bool recursive )
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo( directory );

                SearchOption option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                foreach ( FileInfo file in dirInfo.GetFiles( "*", option ) )
                {
                    if ( ( file.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                    {
                        file.Attributes &= ~FileAttributes.ReadOnly;
                    }
                }

                if ( recursive )
                {
                    foreach ( DirectoryInfo subDir in dirInfo.GetDirectories( "*", SearchOption.AllDirectories ) )
                    {
                        if ( ( subDir.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                        {
                            subDir.Attributes &= ~FileAttributes.ReadOnly;
                        }
                    }
                }

                if ( ( dirInfo.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                {
                    dirInfo.Attributes &= ~FileAttributes.ReadOnly;
                }
            }
            catch
            {
                // Fehlerbehandlung falls z.B. Rechte fehlen
            }
        }

        /// <summary>
        /// Returns the combined path even when the directory already existed, because
        /// Directory.CreateDirectory succeeds in that case.
        /// </summary>
        public static string CreateDir( string path, string dirName )
        {
            var dirPath = Path.Combine( path, dirName );

            Filesystem.Instance.CreateDirectory( dirPath );

            return dirPath;
        }
    }
}
