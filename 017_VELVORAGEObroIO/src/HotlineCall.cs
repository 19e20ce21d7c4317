/*
 * Launches an external Hotline.exe from the application's base directory and passes it the path of
 * a text file with system details. Start does nothing unless the executable exists. It then writes
 * hotline.txt to the configured temp directory, with the program version, SQL Server information
 * and database name. Finally it starts the process with that path as a quoted argument, and only
 * the process start has its errors swallowed.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.IO
{
    public class HotlineCall
    {
        private const string HotlineExe = "Hotline.exe";

        private readonly IGEObüroParameter parameter;
        private readonly IDbConnector dbConnector;


        public HotlineCall( IGEObüroParameter parameter, IDbConnector dbConnector )
        {
            this.parameter = parameter;
            this.dbConnector = dbConnector;
        }

        public void Start()
        {
            if ( !Exists() )
                return;

            var systemInfoPath = CreateInfoPath();
            var systemInfoText = CreateInfoText();

            WriteInfo( systemInfoPath, systemInfoText );

            StartHotlineExe( systemInfoPath );
        }

        private void WriteInfo( string systemInfoPath, string text )
        {
            // Written in the system's default encoding, and any existing hotline.txt is replaced.
            File.WriteAllText( systemInfoPath, text, Encoding.Default );
        }

        private string CreateInfoPath()
        {
            return Path.Combine( parameter.TempVerzeichnis, "hotline.txt" );
        }

        private string CreateInfoText()
        {
            // Asks DatabaseInfo for server details through the same connector whose Connection
            // supplies the database name below.
            var sqlInfo = new DatabaseInfo(dbConnector).GetServerInfos();

            return "Version: " + parameter.Version + 
                   "\r\nSql-Server: " + sqlInfo +
                   "\r\nDatenbank: " + dbConnector.Connection.Database;
        }

        private void StartHotlineExe( string systemInfoPath )
        {
            var info = CreateProcessStartInfo( systemInfoPath );

            try
            {
                ProcessStartWith( info );
            }
            catch { }
        }

        private void ProcessStartWith( ProcessStartInfo info )
        {
            Process.Start( info );
        }

        private ProcessStartInfo CreateProcessStartInfo( string systemInfoPath )
        {
            // The path is quoted so that a temp directory containing spaces reaches the executable
            // as one argument.
            return new ProcessStartInfo( HotlineExe, $"\"{systemInfoPath}\"" )
            {
                WorkingDirectory = GetHotlineExeDirectoryPath()
            };
        }

        /// <summary>
        /// Static so that callers can check availability without building an instance.
        /// </summary>
        public static bool Exists()
        {
            return File.Exists( Path.Combine( GetHotlineExeDirectoryPath(), HotlineExe ) );
        }

        private static string GetHotlineExeDirectoryPath()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
