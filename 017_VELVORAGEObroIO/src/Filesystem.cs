/*
 * Wraps file system access in two layers. Static helpers call System.IO directly to classify
 * paths, test write access, compare paths, grant permissions and move files. The instance members
 * implement IFilesystem as thin wrappers, and Instance holds the shared default that FileOperation
 * uses. A move runs through TryMove, TryProcess and TryProcessFile into Move. Move checks
 * ArePathsEqual first, which can create a temporary file to see whether two paths lead to the same
 * place.
 */
using VELVORA.Core.Contracts.IO;
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace VELVORA.GEObüro.IO
{
    public class Filesystem : IFilesystem
    {
        /// <summary>
        /// Public and assignable, so another IFilesystem can be put in place for every caller that
        /// goes through Instance.
        /// </summary>
        public static IFilesystem Instance = new Filesystem();

        /// <summary>
        /// Any extension makes the path count as a file, so a directory named "data.v2" is treated
        /// as a file path too.
        /// </summary>
        public static bool IsFilePath( string path )
        {
            return !string.IsNullOrEmpty( System.IO.Path.GetExtension( path ) );
        }

        public static bool IsUnc( string path )
        {
            return path.StartsWith( @"\\" );
        }

        public static bool IsNetzlaufwerk( string path )
        {
            // For "Z:\x" the root is "Z:\", which matches DriveInfo.Name. A UNC root matches no
            // drive, so IsUnc is needed separately.
            var laufwerk = System.IO.Path.GetPathRoot( path );

            return DriveInfo
                .GetDrives()
                .Where( d =>
                        string.Equals( d.Name, laufwerk, StringComparison.OrdinalIgnoreCase ) &&
                        d.DriveType == DriveType.Network )
                .Any();
        }

        /// <summary>
        /// Testet ob in den angegebenen Pfad geschrieben werden kann.
        /// </summary>
        /// <param name="path">Ein Dateipfad oder Verzeichnispfad.</param>
        /// <returns>true wenn das Testen erfolgreich war.</returns>
        public static bool IstPfadBeschreibbar( string path )
        {
            // Paths under Program Files, Windows or System are rejected without trying to write
            // there.
            if ( RequiresElevation( path ) )
                return false;

            try
            {
                // A path that is not an existing directory is tested through its parent directory.
                var pathToDir = Directory.Exists( path ) ? path : System.IO.Path.GetDirectoryName( path );

                // A GUID-named file with DeleteOnClose is removed when disposed. Any failure to
                // create it returns false.
                using ( File.Create( System.IO.Path.Combine( pathToDir, Guid.NewGuid().ToString() ), 1, FileOptions.DeleteOnClose ) ) { }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool RequiresElevation( string path )
        {
            string programFiles = Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
            string programFilesX86 = Environment.GetFolderPath( Environment.SpecialFolder.ProgramFilesX86 );
            string windowsFolder = Environment.GetFolderPath( Environment.SpecialFolder.Windows );
            string systemFolder = Environment.GetFolderPath( Environment.SpecialFolder.System );

            // GetFullPath resolves relative paths against the current directory before the
            // case-insensitive prefix checks.
            string normalizedPath = System.IO.Path.GetFullPath( path );

            return normalizedPath.StartsWith(programFiles, StringComparison.OrdinalIgnoreCase) ||
                   normalizedPath.StartsWith(programFilesX86, StringComparison.OrdinalIgnoreCase) ||
                   normalizedPath.StartsWith(windowsFolder, StringComparison.OrdinalIgnoreCase) ||
                   normalizedPath.StartsWith(systemFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true if Unc or Drive and no Harddisk. 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsNetzlaufwerkOrUnc( string path )
        {
            return IsUnc( path ) || IsNetzlaufwerk( path );
        }

        /// <summary>
        /// Compares the equality of two paths with testing for the existence of a file if the paths do not match.
        /// </summary>
        /// <param name="path1">Path to a file or a directory.</param>
        /// <param name="path2">Path to compare against. Path to a file or a directory.</param>
        /// <param name="testFile">true tests for existence of a file x if the paths do not match</param>
        /// <returns>true if equal</returns>
        /// <remarks>
        /// Tests two paths for equality even if they have a structural difference, e.g. "C:\dir\..\dir" and "C:\dir"
        /// Test for file equality if the paths do not match
        /// </remarks>
        public static bool ArePathsEqual( string path1, string path2, bool testFile = false )
        {
            // Both paths are made absolute and lose their trailing backslashes, so
            // "C:\dir\..\dir\" and "c:\DIR" both compare as equal.
            string fullPath1 = GetFullPath( path1 );
            string fullPath2 = GetFullPath( path2 );

            var pathsMatch = String.Equals( fullPath1, fullPath2, StringComparison.OrdinalIgnoreCase );

            // Only when the strings differ and testFile is set does a file-creation test run,
            // which can detect two spellings of the same location, such as a mapped drive and its
            // share path.
            if ( !pathsMatch & testFile )
            {
                pathsMatch = TestPathsForEquality( fullPath1, fullPath2 );
            }
            return pathsMatch;
        }

        private static string GetFullPath( string path )
        {
            return FileOperation.RemoveBackslash( System.IO.Path.GetFullPath( path ) );
        }

        private static bool TestPathsForEquality( string path1, string path2 )
        {
            // If either side looks like a file and the file names differ, the paths cannot point
            // at the same file, so no test file is written.
            if ( ( IsFilePath( path1 ) || IsFilePath( path2 ) ) && !String.Equals( System.IO.Path.GetFileName( path1 ), System.IO.Path.GetFileName( path2 ), StringComparison.OrdinalIgnoreCase ) )
                return false;

            // Both paths get the same new GUID file name in their own directories, so a file
            // created through one path shows up through the other only when both directories are
            // the same place.
            var testFileName = Guid.NewGuid().ToString();
            var path1AsFilePath = CreateFilePath( path1, testFileName );
            var path2AsFilePath = CreateFilePath( path2, testFileName );

            // A null result means the file could not be created, so the test is tried the other
            // way round. If both attempts fail, the paths count as different.
            return TestPathsByFileCreating( path1AsFilePath, path2AsFilePath )
                ?? TestPathsByFileCreating( path2AsFilePath, path1AsFilePath )
                ?? false;
        }

        private static string CreateFilePath( string readablePath, string fileName )
        {
            return System.IO.Path.Combine( GetPathToDir( readablePath ), fileName );
        }

        /// <summary>
        /// Returns true or false when the test file could be written, and null on access or I/O
        /// errors. Other exceptions are not caught.
        /// </summary>
        private static bool? TestPathsByFileCreating( string readablePath, string writeablePath )
        {
            try
            {
                // The existence check has to happen while the file is open, because DeleteOnClose
                // removes it on dispose.
                using ( File.Create( writeablePath, 1, FileOptions.DeleteOnClose ) )
                {
                    return File.Exists( readablePath );
                }
            }
            catch ( UnauthorizedAccessException ) { }
            catch ( IOException ) { }
            finally
            {
                // Removes the test file if it is still there after dispose.
                if ( File.Exists( writeablePath ) )
                { System.IO.File.Delete( writeablePath ); }
            }
            return null;
        }

        private static string GetPathToDir( string path )
        {
            var pathToDir = path;

            // Uses the same extension rule as IsFilePath, so a path with an extension is replaced
            // by its parent directory.
            if ( IsFilePath( path ) )
            {
                pathToDir = System.IO.Path.GetDirectoryName( path );
            }

            return pathToDir;
        }

        /// <summary>
        /// Erteilt der Gruppe "Users" Änderungsrechte auf das angegebene Verzeichnis,
        /// vererbt auf Unterordner und Dateien.
        /// </summary>
        /// <param name="dataFileDir">Ein Verzeichnispfad.</param>
        public static void SetWritePermissionsTo( string dataFileDir )
        {
            DirectoryInfo dInfo = new DirectoryInfo(dataFileDir);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // The well-known BuiltinUsers SID identifies the group without depending on a
            // localized group name. ContainerInherit and ObjectInherit pass the Modify right on to
            // subfolders and files. Exceptions from reading or writing the ACL are not caught.
            dSecurity.AddAccessRule(new FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinUsersSid, null),
                                                              FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None,
                                                              AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// Kopiert oder verschiebt Dateien.
        /// Die Methode arbeitet fehler-tolerant. Es wird nicht geworfen.
        /// </summary>
        /// <param name="sourcePath">Quellverzeichnis.</param>
        /// <param name="destinationPath">Zielverzeichnis.</param>
        /// <param name="fileName">Name der Datei.</param>
        public static void TryMove( string sourcePath, string destinationPath, string fileName )
        {
            // The method group binds to the two-string TryMove overload.
            TryProcess( sourcePath, destinationPath, fileName, TryMove );
        }

        /// <summary>
        /// Returns silently if any argument is null or empty. Otherwise it joins the file name onto
        /// both directories and hands the full paths to process.
        /// </summary>
        public static void TryProcess( string sourcePath, string destinationPath, string fileName, Action<string, string> process )
        {
            if ( string.IsNullOrEmpty( sourcePath ) )
                return;

            if ( string.IsNullOrEmpty( fileName ) )
                return;

            if ( string.IsNullOrEmpty( destinationPath ) )
                return;

            var sourceFilePath = System.IO.Path.Combine( sourcePath, fileName );
            var destinationFilePath = System.IO.Path.Combine( destinationPath, fileName );

            process.Invoke( sourceFilePath, destinationFilePath );
        }

        /// <summary>
        /// Kopiert oder verschiebt Dateien.
        /// Die Methode arbeitet fehler-tolerant. Es wird nicht geworfen.
        /// </summary>
        /// <param name="sourceFilePath">Pfad zur Quelldatei.</param>
        /// <param name="destinationFilePath">Pfad zur Zieldatei.</param>
        public static void TryMove( string sourceFilePath, string destinationFilePath )
        {
            TryProcessFile( sourceFilePath, destinationFilePath, Move );
        }

        private static void TryProcessFile( string sourceFilePath, string destinationFilePath, Action<string, string> process )
        {
            // A missing source file is skipped without an error.
            if ( !File.Exists( sourceFilePath ) )
                return;

            // Creates the target directory and any parents. This does nothing if they already
            // exist.
            System.IO.Directory.CreateDirectory( System.IO.Path.GetDirectoryName( destinationFilePath ) );

            process.Invoke( sourceFilePath, destinationFilePath );
        }

        private static void Move( string sourceFilePath, string destinationFilePath )
        {
            // If both paths reach the same file, deleting the target would delete the source, so
            // the move is skipped.
            if ( ArePathsEqual( sourceFilePath, destinationFilePath, true ) )
                return;

            // File.Move does not replace an existing target here, so the old file is deleted
            // first.
            if ( File.Exists( destinationFilePath ) )
            {
                File.Delete( destinationFilePath );
            }

            File.Move( sourceFilePath, destinationFilePath );
        }

        /// <summary>
        /// Kopiert oder verschiebt alle Dateien eines Verzeichnisses. 
        /// Die Methode arbeitet fehler-tolerant. Es wird nicht geworfen.
        /// </summary>
        /// <param name="sourceDirectory">Quellverzeichnis.</param>
        /// <param name="destinationDirectory">Zielverzeichnis.</param>
        /// <param name="searchPattern">Zum Filtern der Dateien.</param>
        public static void TryMoveFiles( string sourceDirectory, string destinationDirectory, string searchPattern )
        {
            TryProcessFiles( sourceDirectory, destinationDirectory, searchPattern, Move );
        }

        /// <summary>
        /// Only files at the top level of sourceDirectory that match searchPattern are processed,
        /// each into a file with the same name in destinationDirectory.
        /// </summary>
        public static void TryProcessFiles( string sourceDirectory, string destinationDirectory, string searchPattern, Action<string, string> process )
        {
            if ( !Directory.Exists( sourceDirectory ) )
                return;

            var files = Directory.GetFiles( sourceDirectory, searchPattern );

            // The target directory is created only when there is something to process, so an empty
            // match leaves no empty folder behind.
            if ( files.Length > 0 )
            {
                System.IO.Directory.CreateDirectory( destinationDirectory );
            }

            foreach ( var file in files )
            {
                var fileName = System.IO.Path.GetFileName( file );
                var destFileName = System.IO.Path.Combine( destinationDirectory, fileName );

                process.Invoke( file, destFileName );
            }
        }

        public bool FileExists( string path )
        {
            return File.Exists( path );
        }

        public bool DirectoryExists( string path )
        {
            return Directory.Exists( path );
        }

        public bool DirectoryExists( DirectoryInfo di )
        {
            return di.Exists;
        }

        public void CreateFile( string destFileNamePath )
        {
            File.Create( destFileNamePath ).Dispose();
        }

        public void CreateDirectory( string path )
        {
            Directory.CreateDirectory( path );
        }

        public void CopyTo( FileInfo file, string targetFilePath, bool overwrite = false )
        {
            file.CopyTo( targetFilePath, overwrite );
        }

        public void DeleteFile( string filePath )
        {
            // Clearing attributes lets read-only files be deleted.
            File.SetAttributes( filePath, FileAttributes.Normal );
            System.IO.File.Delete( filePath );
        }

        public void DeleteDirectory( string sourceDir, bool recursive = true )
        {
            Directory.Delete( sourceDir, recursive );
        }

        public void Copy( string path, string str, bool overwrite = false )
        {
            System.IO.File.Copy( path, str, overwrite );
        }

        public void CopyDirectory( string sourceDir, string destinationDir, bool recursive )
        {
            var srcDir = new DirectoryInfo( sourceDir );

            // Throws instead of returning, so the Try methods in FileOperation check that the
            // source exists before calling.
            if ( !DirectoryExists( srcDir ) )
                throw new DirectoryNotFoundException( "Source directory not found: " + srcDir.FullName );

            // The subdirectory list is read before the target is created, so a target inside the
            // source is not picked up at this level and copied into itself.
            var dirs = srcDir.GetDirectories();

            // Zielverzeichnis erzeugen falls es nicht existiert.
            CreateDirectory( destinationDir );

            // Kopiere Dateien im aktuellen Verzeichnis.
            foreach ( var file in srcDir.GetFiles() )
            {
                string destFileNamePath = System.IO.Path.Combine( destinationDir, file.Name );
                // Existing files in the target are overwritten.
                CopyTo( file, destFileNamePath, true );
            }

            //Kopiert auch Unterordner falls gewünscht.

            if ( !recursive )
                return;

            foreach ( var subdir in dirs )
            {
                string destDirName = System.IO.Path.Combine( destinationDir, subdir.Name );
                // Once recursion has started, every deeper level is copied as well.
                CopyDirectory( subdir.FullName, destDirName, true );
            }
        }
    }
}
