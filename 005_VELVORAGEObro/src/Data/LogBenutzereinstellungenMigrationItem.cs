/*
 * Dumps stored user settings to readable log files, once for each table name given to the
 * constructor. ProcessMigration loops over the tables. For each one, LogBenutzereinstellungen
 * reads rows of user name and binary settings blob, deserializes the blob and writes a text dump
 * of the object. CreateFileName makes sure the log folder exists and builds a per-table, per-user
 * path; WriteFile writes the dump there. A row whose blob is null or fails to deserialize produces
 * no file, and the loop carries on with the next row.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace VELVORA.GEObüro.Data
{
    public class LogBenutzereinstellungenMigrationItem : MigrationItem
    {
        /// <summary>
        /// Log folder below the application base directory; CreateFileName creates it on first use.
        /// </summary>
        readonly string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs/Basislistenmigration");
        readonly string[] tabellenNamen;
        BinarySerializer binarySerializer = new BinarySerializer();

        public LogBenutzereinstellungenMigrationItem(Guid guid, string name, string[] tabellenNamen) : base(guid, name)
        {
            this.tabellenNamen = tabellenNamen;
        }

        protected override void ProcessMigration()
        {
            foreach (var tabelle in this.tabellenNamen)
            {
                LogBenutzereinstellungen(tabelle);
            }
        }

        private void LogBenutzereinstellungen(string tabellenName)
        {
            string nameDataQuery = GBBenutzereinstellungen.SelectNameData(tabellenName);
            using (var cmd = GBDB.Instance.CreateCommand(nameDataQuery))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Column 1 holds the settings blob. A DBNull value would not cast to byte[],
                    // so such rows are skipped before the cast.
                    if (!reader.IsDBNull(1))
                    {
                        var benutzername = (string)reader[0];
                        var byteArray = (byte[])reader[1];
                        object settingsObject = null;
                        // A blob that cannot be deserialized leaves settingsObject null, so that
                        // row is skipped instead of ending the whole migration.
                        try
                        {
                            settingsObject = binarySerializer.Deserialize(byteArray);
                        }
                        catch (Exception)
                        {
                        }
                        if (settingsObject is not null)
                        {
                            string dumpValue = ObjectDumper.Dump(settingsObject);
                            string filename = this.CreateFileName(tabellenName, benutzername);
                            WriteFile(filename, dumpValue);
                        }
                    }
                }
            }
        }

        private string CreateFileName(string tabellenName, string benutzername)
        {
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
            // For example, table "Tab" and user "max" give "Tab.max.log". A second row for the
            // same user in the same table reuses the same name.
            string fileName = tabellenName + "." + benutzername + ".log";
            return Path.Combine(logPath, fileName);
        }

        private void WriteFile(string filename, string content)
        {
            // Opening a StreamWriter on a path replaces any existing file, so the last dump
            // written for a name is the one that stays.
            using (StreamWriter outputFile = new StreamWriter(filename))
            {
                outputFile.WriteLine(content);
            }
        }
    }
}
