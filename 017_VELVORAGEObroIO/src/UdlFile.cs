/*
 * Finds, reads, creates and copies the .udl files in the data directory that hold an OLE DB
 * connection string. A static check runs once: a _noUdl or _noUdl.txt marker turns the search off
 * and passes its trimmed text to GbConnectionStringBuilder.UseDatabaseName. After that, instances
 * built without a name get no FileName and no connection string. Otherwise the constructor picks
 * or creates a file, and Read skips the two header lines that CreateUdlContent writes.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace VELVORA.GEObüro.IO
{
    public class UdlFile
    {
        public string FileName { get; }

        /// <summary>
        /// True when the name before the extension contains a dot, as in GEObüro.Test.udl.
        /// </summary>
        public bool IsMasterUdl { get; }

        private const string GEObüroUdl = "GEObüro.udl";

        /// <summary>
        /// Public and writable, so the search setting can change after the static check.
        /// </summary>
        public static bool UdlFileSearch;

        // -- Member Variables ------------------------------------------------
        //

        private readonly IUdlFileSelectorView view;

        // -- Konstruktor -----------------------------------------------------
        //

        public UdlFile(IUdlFileSelectorView view)
            : this(view, null) { }

        public UdlFile(string udlFile)
            : this(null, udlFile) { }

        static UdlFile()
        {
            UdlFileSearch = true;

            string noUdlPath = GetNoUdlFilePath();

            UdlFileSearch = !File.Exists(noUdlPath);

            if (!UdlFileSearch)
            {
                GbConnectionStringBuilder.UseDatabaseName = File.ReadAllText(noUdlPath).Trim();
            }
        }

        private static string GetNoUdlFilePath()
        {
            string dataDirectory = DataDirectory.GetDataPath();

            string noUdlPath = Path.Combine(dataDirectory, "_noUdl");

            // Falls back to the .txt name even if that file is absent as well; the caller's
            // File.Exists then decides.
            if (!File.Exists(noUdlPath))
            {
                noUdlPath = Path.Combine(dataDirectory, "_noUdl.txt");
            }

            return noUdlPath;
        }

        public UdlFile(IUdlFileSelectorView view, string udlFile)
        {
            this.view = view;

            // An explicit file name bypasses the search entirely.
            FileName = udlFile ?? GetUdlFile();

            IsMasterUdl = ExistPointInFileName(FileName);
        }

        private bool ExistPointInFileName(string fileName)
        {
            if (fileName == null)
            {
                return false;
            }

            return Path.GetFileNameWithoutExtension(fileName).Contains(".");
        }

        /// <summary>
        /// True only for exactly one .udl file; none or several give false.
        /// </summary>
        public static bool IsUdlDefined()
        {
            return Directory.GetFiles(DataDirectory.GetDataPath(), "*.udl").Length == 1;
        }

        public string GetConnectionStringOrNull()
        {
            return FileName != null && File.Exists(FileName) ? Read(FileName) : null;
        }

        private static string Read(string udlFile)
        {
            string result = null;

            using (StreamReader sr = new StreamReader(udlFile))
            {
                // Skips the [oledb] line and the comment line, returning the initstring with its
                // trailing line break.
                sr.ReadLine();
                sr.ReadLine();
                result = sr.ReadToEnd();
            }

            return result;
        }

        private string GetUdlFile()
        {
            if (!UdlFileSearch)
            {
                return null;
            }

            string datenPfad = DataDirectory.GetDataPath();
            string[] udlFiles = Directory.GetFiles(datenPfad, "*.udl");

            string file;
            if (udlFiles.Length == 0)
            {
                // With no .udl file, a default one is written and opened, and its path is
                // returned.
                file = Path.Combine(datenPfad, GEObüroUdl);

                CreateUdl(file);
            }
            else
            {
                // With several files, a view lets the user choose; without a view, the first path
                // Directory.GetFiles returns is taken.
                file = udlFiles.Length <= 1 || view == null ? udlFiles[0] : view.GetUdlFile(udlFiles);
            }

            return file;
        }

        public static string GetParameterFromConnectionString(string sourceUdlFileName, string key)
        {
            string connectionString = Read(sourceUdlFileName);
            OleDbConnectionStringBuilder csBuilder = new OleDbConnectionStringBuilder(connectionString);
            csBuilder.TryGetValue(key, out object server);
            return server.ToString();
        }

        public static void Copy(string sourceUdlFileName, string targetUdlFileName, string databaseName = null, string server = null)
        {
            string connectionString = Read(sourceUdlFileName);
            string content = CreateUdlContent(databaseName, server, connectionString);
            WriteToUdlFile(targetUdlFileName, content);
        }

        private static string CreateUdlContent(string databaseName, string server, string connectionString)
        {
            OleDbConnectionStringBuilder csBuilder = new OleDbConnectionStringBuilder(connectionString);

            if (databaseName != null)
            {
                csBuilder["Initial Catalog"] = databaseName;
            }

            if (server != null)
            {
                csBuilder["Data Source"] = server;
            }

            // The same two header lines that Read skips, so files written here read back as the
            // bare connection string.
            return "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n" + csBuilder.ToString() + "\r\n";
        }

        /// <summary>
        /// Sets catalog and server in the connection string, writes the file, then opens it with
        /// its associated program and blocks until that process exits.
        /// </summary>
        public void CreateUdl(string fileName, string databaseName = "GEObüro", string server = ".\\VELVORA2019")
        {
            string c = GbConnectionStringBuilder.CreateConnectionString(databaseName, server);

            string content = CreateUdlContent(databaseName, server, c);

            WriteToUdlFile(fileName, content);

            OpenUdl(fileName);
        }

        private static void OpenUdl(string fileName)
        {
            using (Process process = Process.Start(fileName))
            {
                process.WaitForExit();
            }
        }

        private static void WriteToUdlFile(string fileName, string connectionString)
        {
            // Writes UTF-16 with a byte order mark, which the StreamReader in Read detects.
            File.WriteAllText(fileName, connectionString, Encoding.Unicode);
        }
    }
}
