/*
 * Imports a Gemarkung hierarchy (Land, Bezirk, Kreis, Gemeinde, Gemarkung) from an XML DataSet
 * into the database inside one transaction, and on request also addresses, their communication
 * data and the Gemarkung address tables. Process runs the steps in a fixed order. File IDs are
 * negated first. Each table is then written parents before children, and after every write
 * UpdateTables rewrites the matching "#" reference columns in all loaded tables from the file ID
 * to the database ID, so later steps rely on earlier ones having remapped their references. Any
 * exception rolls back the whole import and is shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using NLog;

namespace VELVORA.GEObüro.IO
{
    public class GemarkungsImport
    {
        /// <summary>
        /// Path of the XML file read by Process; it must contain at least the GBGemarkungsLand and
        /// GBGemarkung tables, since Process and its steps access both directly.
        /// </summary>
        private readonly string fileName;
        /// <summary>
        /// When true, Process also imports GBAdresse, its communication data and every other table
        /// whose name ends in "Adresse"; when false, those tables in the file are ignored.
        /// </summary>
        private readonly bool withAdressen;
        /// <summary>
        /// Contents of the file, filled by Process and shared by every private step; the steps
        /// change it in place (IDs, references, columns), so it holds the state of one run.
        /// </summary>
        private DataSet dataSet;
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only stores the settings; nothing is read until Process is called.
        /// </summary>
        public GemarkungsImport(string fileName, bool withAdressen)
        {
            this.fileName = fileName;
            this.withAdressen = withAdressen;
        }
        public void Process()
        {
            dataSet = new DataSet();
            // ReadXml runs before the transaction and outside the try, so a missing or unreadable
            // file propagates to the caller without the message box.
            dataSet.ReadXml(fileName);

            try
            {
                DataBase.BeginTransaction();
                Cursor.Current = Cursors.WaitCursor;
                // A "Gemeinde" column in GBGemarkung marks the older file layout; throwing here
                // lands in the catch and rolls back the transaction before anything is written.
                if (dataSet.Tables["GBGemarkung"].Columns.Contains("Gemeinde"))
                    throw new Exception(ml.ml_string(2095, "Alte Daten müssen noch konvertiert werden."));

                // Order matters: keys are completed before Gemarkungen are matched by Schlüssel,
                // IDs are negated before any insert remaps them, and addresses follow the
                // Gemarkungen so the address tables imported last already carry database IDs in
                // every remapped reference column.
                UpdateExistingGemarkungsschlüssel();
                SetIdentityColumnsToNegative();
                ImportGemarkungsdaten();

                if (withAdressen)
                {
                    ImportAdressen();
                    ImportGemarkungsAdressen();
                }

                DataBase.CommitTransaction();
                Cursor.Current = Cursors.Arrow;
                MessageBox.Show(GEObüroMain.gbform, ml.ml_string(2627, "Die Daten wurden importiert."),
                    ml.ml_string(2628, "Gemarkungsimport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogWriter.Debug(Logger, this, (string)null, ex, "Process");
                // On any failure the whole import is undone, including the key update from
                // UpdateExistingGemarkungsschlüssel, and the exception text is appended to the
                // message.
                DataBase.RollbackTransaction();
                Cursor.Current = Cursors.Arrow;
                MessageBox.Show(GEObüroMain.gbform,
                    string.Format(
                        ml.ml_string(4880,
                            "Beim Importieren trat ein Fehler auf. Es wurden keine Daten importiert.\n{0}"),
                        ex.Message), ml.ml_string(2628, "Gemarkungsimport"), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prefixes existing 4-character Gemarkung keys in the database with the two-character Land
        /// key, so Import can match them against the 6-character keys in the file. The Land key is
        /// the first two characters of any 6-character key in the file; for example, file key
        /// "051234" gives "05", and a database Gemarkung of that Land with key "1234" becomes
        /// "051234". The file must name exactly one Land, and only database Gemarkungen whose
        /// joined Land has that name are changed.
        /// </summary>
        private void UpdateExistingGemarkungsschlüssel()
        {
            var landRows = dataSet.Tables["GBGemarkungsLand"].Select();
            var rows = dataSet.Tables["GBGemarkung"].Select();

            // unique land name
            var ln = landRows[0]["Name"].ToString();

            // find länder key of any in this xml file
            var schlüsselRow = rows.FirstOrDefault(o => o["Schlüssel"].ToString().Length == 6);
            if (landRows.Length > 1)
                throw new ApplicationException("Gemarkungsdatei enthält Gemarkungsdaten mehrerer Länder");

            if (schlüsselRow == null)
                throw new ApplicationException("Gemarkungsdatei enthält für '" + ln + "' keinen Länderschlüssel");

            // länderschlüssel (XX..)
            var landSchlüssel = schlüsselRow["Schlüssel"].ToString().Substring(0, 2);

            // update schlüssel where länderschlüssel is missing
            string sqlStmt =
              @"
  UPDATE GBGemarkung set GBGemarkung.Schlüssel=? + GBGemarkung.Schlüssel
  from GBGemarkung
  left outer join GBGemarkungsGemeinde on GBGemarkung.#GemarkungsGemeinde = GBGemarkungsGemeinde.ID
  left outer join GBGemarkungsKreis on GBGemarkung.#GemarkungsKreis = GBGemarkungsKreis.ID OR GBGemarkungsGemeinde.#GemarkungsKreis = GBGemarkungsKreis.ID
	left outer join GBGemarkungsBezirk on GBGemarkung.#GemarkungsBezirk = GBGemarkungsBezirk.ID OR GBGemarkungsKreis.#GemarkungsBezirk = GBGemarkungsBezirk.ID OR GBGemarkungsGemeinde.#GemarkungsBezirk = GBGemarkungsBezirk.ID
	left outer join GBGemarkungsLand on GBGemarkung.#GemarkungsLand = GBGemarkungsLand.ID OR GBGemarkungsGemeinde.#GemarkungsLand = GBGemarkungsLand.ID OR GBGemarkungsKreis.#GemarkungsLand = GBGemarkungsLand.ID OR GBGemarkungsKreis.#GemarkungsLand = GBGemarkungsLand.ID
	where GBGemarkungsLand.Name = ? and LEN(GBGemarkung.Schlüssel) = 4
";

            // Parameters are positional: the first "?" gets the Land key prefix and the second
            // gets the Land name.
            using (var cmd = GBDB.Instance.CreateCommand(sqlStmt))
            {
                cmd.Parameters.Add(DataBase.CreateParameter(landSchlüssel));
                cmd.Parameters.Add(DataBase.CreateParameter(ln));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Negates every int value in ID columns and in columns starting with "#Adresse" or
        /// "#Gemarkung", in all tables; file ID 5 becomes -5. As long as database IDs are positive,
        /// UpdateRows cannot mistake a freshly assigned ID for a file ID still waiting to be
        /// remapped. With equal signs, remapping file ID 3 to database ID 7 and then file ID 7 to 9
        /// would also move the first rows to 9.
        /// </summary>
        private void SetIdentityColumnsToNegative()
        {
            foreach (DataTable t in dataSet.Tables)
            {
                var columnList = new List<DataColumn>();
                foreach (DataColumn c in t.Columns)
                    if (c.ColumnName.StartsWith("#Adresse") || c.ColumnName.StartsWith("#Gemarkung") ||
                        c.ColumnName == "ID")
                        columnList.Add(c);

                foreach (DataRow r in t.Rows)
                    foreach (var c in columnList)
                        if (r[c] is int)
                            r[c] = (int)r[c] * -1;
            }
        }

        /// <summary>
        /// Builds a GBAdresseKommunikation table from the flat communication columns of GBAdresse.
        /// Each non-null column of an address becomes one row carrying the address ID, its
        /// Kommunikationstyp, the raw value and a running Sortierung per address; an address with
        /// Telefon and EMail set gets two rows with Sortierung 0 and 1. The six columns and
        /// _TelefonNr are then removed from GBAdresse, so they are not written to the address table
        /// later.
        /// </summary>
        private DataTable CreateAdressKommunikationsTable()
        {
            AdressDataManager adMan = new AdressDataManager();
            DataTable kommTable = new DataTable();
            kommTable.TableName = "GBAdresseKommunikation";
            string selectStmt = "SELECT * from GBAdresseKommunikation WHERE ID=-1;";
            // WHERE ID=-1 is used to load the table's column layout; the rows from the file are
            // added to that layout.
            using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(selectStmt))
                da.Fill(kommTable);

            string[] columnNames = new[] { "Telefon", "Handy", "SonstigeTel", "Fax", "EMail", "Web" };
            foreach (DataRow r in dataSet.Tables["GBAdresse"].Rows)
            {
                int i = 0;
                foreach (string colName in columnNames)
                {
                    if (!(r[colName] is DBNull))
                    {
                        var row = kommTable.NewRow();
                        row["#Adresse"] = r["ID"];
                        // Telefon and SonstigeTel both map to the Telefon type; only their
                        // Sortierung tells them apart.
                        var kommType = getTyp(colName);
                        row["Typ"] = (int)kommType;
                        row["Wert"] = r[colName];
                        row["Sortierung"] = i++;
                        // Only types with an enum value below 3 also get a formatted number in
                        // _Wert.
                        if ((int)kommType < 3)
                            row["_Wert"] = adMan.GetFormatedNumber(r[colName].ToString());
                        kommTable.Rows.Add(row);
                    }
                }
            }

            // remove telephon column
            foreach (string colName in columnNames)
                dataSet.Tables["GBAdresse"].Columns.Remove(colName);
            // Every one of these columns must exist in the file's GBAdresse table, since
            // DataColumnCollection.Remove throws for an unknown name.
            dataSet.Tables["GBAdresse"].Columns.Remove("_TelefonNr");
            return kommTable;
        }

        /// <summary>
        ///     Nimmt die Adressendaten aus der importierten Datei und transferiert die Kommunikationsdaten
        ///     in den Knoten GBAdresseKommunikation als SQL-Statement vom Typ insert. Existieren für die Adresse keine
        ///     Kommunikationsdaten, so wird natürlich auch nichts eingefügt.
        /// </summary>
        private void ImportAdressen()
        {
            // A file that already has a GBAdresseKommunikation table is used as it is; otherwise
            // the table is derived from the GBAdresse columns.
            if (!dataSet.Tables.Contains("GBAdresseKommunikation"))
            {
                // Aus telefon ist(The data from telephon is) kommunikation(communication)
                var kommunikationsTable = CreateAdressKommunikationsTable();
                // Adding the table to the DataSet is what lets UpdateTables reach its "#Adresse"
                // column when CommitAdressdaten remaps address IDs, which is why addresses are
                // committed before their communication rows.
                dataSet.Tables.Add(kommunikationsTable);
            }

            // Inport the address-Data (data of the table GBAdresse)
            ImportAdressendaten(dataSet.Tables["GBAdresse"]);

            // Importing data of the GBAdresseKommunikation (Communication Data)
            ImportAdressenKommunikationsdaten();
        }

        /// <summary>
        /// Brings an address table that lacks "Vorname" into the current layout. Every column of
        /// the database table that is missing from the file is added with the database type before
        /// AdressenKonvertierung converts the rows.
        /// </summary>
        private void ConvertOldAdressFormat(DataTable t)
        {
            var adressTable = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBAdresse WHERE ID=-1"))
                da.Fill(adressTable);
            foreach (DataColumn c in adressTable.Columns)
                if (!t.Columns.Contains(c.ColumnName))
                    t.Columns.Add(c.ColumnName, c.DataType);

            // No adapter: the rows are converted in memory only and inserted later by the import.
            new AdressenKonvertierung(null).Convert(t, null);
        }

        /// <summary>
        /// Every column still in the table is written by CreateInsertStatement or
        /// CreateUpdateStatement, so these are dropped when present; absent ones are ignored.
        /// </summary>
        private void RemoveUnwritableAdressColumns(DataTable t)
        {
            if (t.Columns.Contains("_version")) t.Columns.Remove("_version");
            if (t.Columns.Contains("AnzahlKinder")) t.Columns.Remove("AnzahlKinder");
            if (t.Columns.Contains("anonym")) t.Columns.Remove("anonym");
        }

        /// <summary>
        /// Writes each file address. One whose Kurzname equals that of an existing database address
        /// updates that address; any other is inserted. The change or creation user and time are
        /// stamped before the write, and afterwards every "#Adresse" reference to the file ID is
        /// moved to the database ID.
        /// </summary>
        private void CommitAdressdaten(DataTable t)
        {
            var dbAdressen = new DataTable();
            // Loaded once before the loop, so matches are made only against addresses that existed
            // before this step.
            using (var da = GBDB.Instance.CreateDataAdapter("select ID, kurzname from GBAdresse where kurzname is not null;"))
                da.Fill(dbAdressen);

            for (int i = 0; i < t.Rows.Count; i++)
            {
                var row = t.Rows[i];
                // find an existing adress with the same "Kurzname"
                var exist = dbAdressen.Select(string.Format("Kurzname='{0}'", row["Kurzname"].ToString().Replace("'", "''")));
                int? id = null;
                if (exist.Length > 0)
                {
                    id = (int)exist[0]["ID"];

                    // update column _geändert
                    row["#Benutzer_#geändert"] = GBForm.UserID;
                    row["Datum_geändert"] = DateTime.Now;
                }
                else
                {
                    // update column _angelegt
                    row["#Benutzer_#angelegt"] = GBForm.UserID;
                    row["Datum_angelegt"] = DateTime.Now;
                }

                // insert or update
                var dbID = CommitRow(id, row, "GBAdresse");
                // row["ID"] still holds the negative file ID here; the row itself keeps it, and
                // only references in other tables change.
                UpdateTables("Adresse", (int)row["ID"], dbID);
            }
        }

        private void ImportAdressendaten(DataTable t)
        {
            // Old-format files are detected by the missing Vorname column and converted before the
            // unwritable columns are stripped and the rows committed.
            if (!t.Columns.Contains("Vorname")) ConvertOldAdressFormat(t);
            RemoveUnwritableAdressColumns(t);
            CommitAdressdaten(t);
        }

        /// <summary>
        ///     Importiert die Kommunikationsdaten aus der Importdatei
        /// </summary>
        private void ImportAdressenKommunikationsdaten()
        {
            // Compares against the whole database table and adds only rows whose address, type and
            // value are not already present; Update then writes those added rows.
            var kommTable = dataSet.Tables["GBAdresseKommunikation"];
            using (var selecCmd = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBAdresseKommunikation;",
                       d => new CommandBuilder(d, true, false)))
            {
                var existingTable = new DataTable();
                selecCmd.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                selecCmd.Fill(existingTable);

                var compareColumns = new[] { "#Adresse", "Typ", "Wert" };
                // The interpolated string turns {{0}} into {0}, so TryToInsert receives a format
                // that it fills in compareColumns order, for example [#Adresse]=42 AND Typ=1 AND
                // Wert='x'.
                foreach (DataRow row in kommTable.Rows)
                    TryToInsert(row, existingTable, compareColumns,
                        $"[#Adresse]={{0}} AND Typ={{1}} AND Wert='{{2}}'");

                selecCmd.Update(existingTable);
            }
        }

        /// <summary>
        /// Fills tableSelect with the row's values in compareColumns order and adds a copy of the
        /// row to destTable only when the filter matches nothing, so re-importing a file does not
        /// duplicate rows. The placeholders in tableSelect must follow that order, and every non-ID
        /// column of the source row must exist in destTable, because TransferData reads them all
        /// there.
        /// </summary>
        private void TryToInsert(DataRow row, DataTable destTable, IEnumerable<string> compareColumns,
            string tableSelect)
        {
            var vs = compareColumns.Select(compareColumn => row[compareColumn]);
            tableSelect = string.Format(
                tableSelect,
                vs.ToArray());

            if (destTable.Select(tableSelect).Length == 0)
            {
                var newRow = destTable.NewRow();
                TransferData(row, newRow);
                destTable.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Maps a GBAdresse column name to its communication type; unknown names fall back to
        /// Telefon.
        /// </summary>
        private Contracts.Data.Kommunikationstyp getTyp(string colName)
        {
            switch (colName)
            {
                case "Telefon":
                case "SonstigeTel":
                    return Contracts.Data.Kommunikationstyp.Telefon;
                case "Handy":
                    return Contracts.Data.Kommunikationstyp.Handy;
                case "Fax":
                    return Contracts.Data.Kommunikationstyp.Fax;
                case "EMail":
                    return Contracts.Data.Kommunikationstyp.Email;
                case "Web":
                    return Contracts.Data.Kommunikationstyp.URL;
                default:
                    return Contracts.Data.Kommunikationstyp.Telefon;
            }
        }

        private void ImportGemarkungsdaten()
        {
            // Parents are written before children, so each child row's "#GemarkungsLand",
            // "#GemarkungsBezirk" and "#GemarkungsKreis" values are already database IDs when it
            // is inserted; Land -1 stored as 12 makes every "#GemarkungsLand" value -1 in the
            // later tables 12.
            ImportLand();
            ImportBezirk();
            ImportKreis();
            ImportGemeinde();
            ImportGemarkung();
        }

        /// <summary>
        /// Inserts each Land row as a new database row without looking for an existing one; the
        /// trailing SELECT returns the new identity, which ExecuteScalar reads.
        /// </summary>
        private void ImportLand()
        {
            string command =
                "INSERT INTO GBGemarkungsLand (Name) VALUES (?); SELECT coalesce(Scope_Identity(),@@IDENTITY);";
            var cmd = GBDB.Instance.CreateCommand(command);
            var pName = cmd.Parameters.Add(DataBase.CreateParameter(""));

            foreach (DataRow r in dataSet.Tables["GBGemarkungsLand"].Rows)
            {
                pName.Value = r["Name"];

                var id = Convert.ToInt32(cmd.ExecuteScalar());
                // References are moved from the negative file ID before the row's own ID is
                // overwritten with the database ID.
                UpdateTables("GemarkungsLand", (int)r["ID"], id);
                r["ID"] = id;
            }
        }

        /// <summary>
        /// Same scheme as ImportLand; #GemarkungsLand already holds the database ID set there.
        /// </summary>
        private void ImportBezirk()
        {
            string command =
                "INSERT INTO GBGemarkungsBezirk (#GemarkungsLand, Name) VALUES (?,?); SELECT coalesce(Scope_Identity(),@@IDENTITY);";
            var cmd = GBDB.Instance.CreateCommand(command);
            // Parameters are matched by position, so they must be added in the order of the "?"
            // placeholders.
            var pGL = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pName = cmd.Parameters.Add(DataBase.CreateParameter(""));

            foreach (DataRow r in dataSet.Tables["GBGemarkungsBezirk"].Rows)
            {
                pGL.Value = r["#GemarkungsLand"];
                pName.Value = r["Name"];

                var id = Convert.ToInt32(cmd.ExecuteScalar());
                UpdateTables("GemarkungsBezirk", (int)r["ID"], id);
                r["ID"] = id;
            }
        }

        /// <summary>
        /// Same scheme one level further down; both parent references are database IDs by now.
        /// </summary>
        private void ImportKreis()
        {
            string command =
                "INSERT INTO GBGemarkungsKreis (#GemarkungsLand,#GemarkungsBezirk, Name) VALUES (?,?,?); SELECT coalesce(Scope_Identity(),@@IDENTITY);";
            var cmd = GBDB.Instance.CreateCommand(command);
            var pGL = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pGB = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pName = cmd.Parameters.Add(DataBase.CreateParameter(""));

            foreach (DataRow row in dataSet.Tables["GBGemarkungsKreis"].Rows)
            {
                pGL.Value = row["#GemarkungsLand"];
                pGB.Value = row["#GemarkungsBezirk"];
                pName.Value = row["Name"];

                var id = Convert.ToInt32(cmd.ExecuteScalar());
                UpdateTables("GemarkungsKreis", (int)row["ID"], id);

                // update own id
                row["ID"] = id;
            }
        }

        /// <summary>
        /// Inserts each Gemeinde with its three parent references; Schlüssel is sent only when the
        /// file's Gemeinde table has that column, otherwise NULL is stored.
        /// </summary>
        private void ImportGemeinde()
        {
            var tableName = "GBGemarkungsGemeinde";
            string command = $"/* ImportGemeinde  */\r\n" +
                             $"INSERT INTO {tableName} (#GemarkungsLand,#GemarkungsBezirk,#GemarkungsKreis, Name, Schlüssel)\r\n" +
                             @"VALUES (?,?,?,?,?);

SELECT coalesce(Scope_Identity(),@@IDENTITY);
";

            var cmd = GBDB.Instance.CreateCommand(command);
            var pGL = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pGB = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pGK = cmd.Parameters.Add(DataBase.CreateParameter(0));
            var pName = cmd.Parameters.Add(DataBase.CreateParameter(""));
            var pSchlüssel = cmd.Parameters.Add(DataBase.CreateParameter(""));

            // Checked once for the table, since all its rows share the same columns.
            bool existSchlüssel = ExistGemeindeSchlüsselInXmlFile(tableName);

            foreach (DataRow row in dataSet.Tables[tableName].Rows)
            {
                pGL.Value = row["#GemarkungsLand"];
                pGB.Value = row["#GemarkungsBezirk"];
                pGK.Value = row["#GemarkungsKreis"];
                pName.Value = row["Name"];
                pSchlüssel.Value = existSchlüssel ? row["Schlüssel"] : DBNull.Value;

                var id = Convert.ToInt32(cmd.ExecuteScalar());
                UpdateTables("GemarkungsGemeinde", (int)row["ID"], id);

                // update own id
                row["ID"] = id;
            }
        }

        private bool ExistGemeindeSchlüsselInXmlFile(string tableName)
        {
            return dataSet.Tables[tableName].Columns.Contains("Schlüssel");
        }

        /// <summary>
        /// Keeps at most five entries and marks a cut with "..."; eight names give five names plus
        /// "...", and five or fewer are returned unchanged.
        /// </summary>
        private string[] ShrinkMessage(string[] messageLines)
        {
            var msg = messageLines.ToList();
            if (msg.Count > 5)
            {
                msg.RemoveRange(5, msg.Count - 5);
                msg.Add("...");
            }

            return msg.ToArray();
        }

        /// <summary>
        /// Builds the user message that lists the names of the rejected Gemarkungen, one per line,
        /// shortened by ShrinkMessage.
        /// </summary>
        private string GetFehlerMeldung(List<DataRow> nichtImportierbareGemarkungen)
        {
            var gmkNames = nichtImportierbareGemarkungen.Select(row => row["Name"].ToString()).ToArray();
            gmkNames = ShrinkMessage(gmkNames);
            var listStr = string.Join(",\n", gmkNames);

            return string.Format(
                ml.ml_string(4881,
                    "Folgende Gemarkungen haben einen zu kurzen Schlüssel:\n\n{0}"),
                listStr);
        }

        /// <summary>
        /// Keys shorter than two characters, including empty ones, are rejected because Import
        /// takes the first two characters of every key with Substring, which would throw for them.
        /// </summary>
        private List<DataRow> GetGemarkungenMitSchlüsselfehler(List<DataRow> gemarkungen)
        {
            return gemarkungen.Where(row => row["Schlüssel"].ToString().Length < 2).ToList();
        }

        /// <summary>
        /// Matches each file Gemarkung by its full Schlüssel against the database rows that share
        /// one of the file's two-character key prefixes. A match receives the file's reference
        /// columns and fills its empty fields, and references are moved to its existing ID at once.
        /// An unmatched row is added as new with its file ID kept in RefID, and OnUpdating remaps
        /// it when the insert runs.
        /// </summary>
        private void Import(DataRow[] gemarkungen)
        {
            var kennungen = gemarkungen
                .Select(r => r["Schlüssel"].ToString().Substring(0, 2))
                .Distinct();

            var dataTable = new DataTable();
            // For keys 051234, 057777 and 061111, the distinct prefixes 05 and 06 give: Schlüssel
            // like '05%' or Schlüssel like '06%'.
            string filter = string.Join(" or ", kennungen.Select(ken => string.Format("Schlüssel like '{0}%'", ken.Replace("'", "''"))));
            string sql = $"SELECT * FROM GBGemarkung WHERE {filter}";
            using (var da = GBDB.Instance.CreateDataAdapter(sql,
                       d => new CommandBuilder(d, true, false)))
            {
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                // The handler must be attached before Update, because it performs the inserts
                // itself to learn each new ID.
                da.RowUpdating += OnUpdating;
                da.Fill(dataTable);
                // RefID exists only in memory and carries the negative file ID of new rows to
                // OnUpdating.
                dataTable.Columns.Add("RefID", typeof(int));

                foreach (DataRow r in dataSet.Tables["GBGemarkung"].Rows)
                {
                    string key = r["Schlüssel"].ToString();
                    DataRow row = null;
                    if (key.Length > 0)
                    {
                        var rows = dataTable.Select(string.Format("Schlüssel='{0}'", key));
                        if (rows.Length > 0)
                            row = rows[0];
                    }

                    if (row == null)
                    {
                        row = dataTable.NewRow();
                        row["RefID"] = r["ID"];
                    }

                    TransferData(r, row);
                    // A row from NewRow stays Detached until it is added, while rows loaded by
                    // Fill do not, so this tells new Gemarkungen from matched ones.
                    if (row.RowState == DataRowState.Detached)
                        dataTable.Rows.Add(row);
                    else
                        UpdateTables("Gemarkung", (int)r["ID"], (int)row["ID"]);
                }

                da.Update(dataTable);
            }
        }

        /// <summary>
        /// All or nothing: if any key is too short, no Gemarkung is imported, and the
        /// SyntaxErrorException message reaches the user through the catch in Process.
        /// </summary>
        private void ImportGemarkung()
        {
            var gemarkungen = dataSet.Tables["GBGemarkung"].Rows.Cast<DataRow>().ToList();

            var gemarkungenMitSchlüsselfehler = GetGemarkungenMitSchlüsselfehler(gemarkungen);
            
            if (gemarkungenMitSchlüsselfehler.Count == 0)
            {
                Import(gemarkungen.ToArray());
            }
            else
            {
                string fehlerMeldung = GetFehlerMeldung(gemarkungenMitSchlüsselfehler);
                throw new SyntaxErrorException(fehlerMeldung);
            }
        }

        /// <summary>
        /// For each new Gemarkung, appends the identity query to the generated INSERT, runs it here
        /// and remaps "#Gemarkung" references from RefID to the returned ID. AcceptChanges together
        /// with SkipCurrentRow keeps the adapter from executing the same insert a second time;
        /// updates of matched rows pass through unchanged.
        /// </summary>
        private void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType == StatementType.Insert && e.Row.Table.Columns.Contains("ID"))
            {
                e.Command.CommandText += ";Select coalesce(Scope_Identity(),@@IDENTITY);";
                int id = Convert.ToInt32(e.Command.ExecuteScalar());
                UpdateTables("Gemarkung", (int)e.Row["RefID"], id);
                e.Row.AcceptChanges();
                e.Status = UpdateStatus.SkipCurrentRow;
            }
        }

        /// <summary>
        /// Builds a filter with one positional placeholder per column, in list order, joined by
        /// AND, with only Name quoted as text. For the columns #Gemarkung, #Adresse and Name, the
        /// result is [#Gemarkung]={0} AND [#Adresse]={1} AND [Name]='{2}'.
        /// </summary>
        private string CreateGemarkungsAdressenTableSelect(ICollection<String> columnList)
        {
            var sb = new System.Text.StringBuilder();
            int i = 0;
            foreach (string ref_ColumnName in columnList)
            {
                sb.Append("[");
                sb.Append(ref_ColumnName);
                sb.Append("]=");
                bool isStringColumn =
                    ref_ColumnName == "Name";
                if (isStringColumn) sb.Append("'");
                sb.Append("{");
                sb.Append(i);
                sb.Append("}");
                if (isStringColumn) sb.Append("'");
                i++;
                if (i < columnList.Count)
                    sb.Append(" AND ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies the rows of one address table into the database table of the same name, comparing
        /// on all columns except ID and Bemerkung, so a row that differs only in Bemerkung counts
        /// as already present and is skipped.
        /// </summary>
        private void ImportGemarkungsAdressenTable(DataTable table)
        {
            using (var da = GBDB.Instance.CreateDataAdapter(
                       "SELECT * FROM " + QuoteIdentifier(table.TableName),
                       d => new CommandBuilder(d, true, false)))
            {
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                var importTable = new DataTable();
                da.Fill(importTable);

                // The same list drives both the filter built here and the value order in
                // TryToInsert, which keeps placeholders and values aligned.
                var refColumnList = table.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
                refColumnList.Remove("ID");
                refColumnList.Remove("Bemerkung");

                var tableSelect = CreateGemarkungsAdressenTableSelect(refColumnList);

                foreach (DataRow row in table.Rows)
                    TryToInsert(row, importTable, refColumnList, tableSelect);

                da.Update(importTable);
            }
        }

        /// <summary>
        ///     Aktualisiert die Gemarkungsadressen des Projekts
        /// </summary>
        private void ImportGemarkungsAdressen()
        {
            // Handles every dataset table whose name ends in "Adresse" except GBAdresse itself;
            // GBAdresseKommunikation does not match the suffix.
            foreach (DataTable t in dataSet.Tables)
            {
                if (t.TableName != "GBAdresse" && t.TableName.EndsWith("Adresse"))
                    ImportGemarkungsAdressenTable(t);
            }
        }

        /// <summary>
        ///     Die temporär genutzen negativen Id's müssen in der Table update werden, damit die Relationen
        ///     nicht unterbrochen werden
        /// </summary>
        /// <param name="spaltenName"></param>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        private void UpdateTables(string spaltenName, int oldId, int newId)
        {
            // For example, ("Gemarkung", -7, 42) sets every value -7 in a column named exactly
            // "#Gemarkung", in any table, to 42; columns with other names are not touched.
            string targetColumnName = "#" + spaltenName;
            foreach (DataTable t in dataSet.Tables)
            {
                if (t.Columns.Contains(targetColumnName))
                    UpdateRows(t, targetColumnName, oldId, newId);
            }
        }

        private void UpdateRows(DataTable table, string spaltenName, int oldId, int newId)
        {
            // Brackets let column names that begin with # be used in the DataTable filter.
            var rows = table.Select("[" + spaltenName + "]=" + oldId);
            foreach (var row in rows)
            {
                row[spaltenName] = newId;
            }
        }

        /// <summary>
        /// Copies all columns except ID: "#" reference columns always overwrite the destination,
        /// and other columns only fill a DBNull destination. An existing database Gemarkung
        /// therefore keeps its own Name while taking over the file's parent references.
        /// </summary>
        private void TransferData(DataRow srcRow, DataRow destRow)
        {
            foreach (DataColumn c in srcRow.Table.Columns)
            {
                var colName = c.ColumnName;
                if (colName == "ID") continue;
                if (colName.StartsWith("#") || destRow[colName] is DBNull)
                    destRow[colName] = srcRow[colName];
            }
        }

        /// <summary>
        /// Builds an INSERT of every column except ID, with one positional parameter per column
        /// including null values, followed by an identity query, so CommitRow can read the new ID
        /// with ExecuteScalar.
        /// </summary>
        private string CreateInsertStatement(out OleDbParameter[] parameters, string tableName, DataRow row)
        {
            var col = new System.Text.StringBuilder();
            var val = new System.Text.StringBuilder();
            var pars = new List<OleDbParameter>();

            var table = row.Table;

            pars.Clear();
            val.Length = 0;
            col.Length = 0;

            col.Append("insert into ");
            col.Append(tableName);
            col.Append("(");

            foreach (DataColumn c in table.Columns)
            {
                // ID nicht mit schreiben
                if (c.ColumnName.Equals("ID")) continue;

                col.Append(QuoteIdentifier(c.ColumnName));
                col.Append(",");

                val.Append("?,");

                var param = DataBase.CreateParameter(row[c], c.DataType);
                pars.Add(param);
            }

            // Drops the comma after the last column and after the last "?".
            col.Length--; // letztes Komma entfernen
            val.Length--;

            col.Append(") values (");
            col.Append(val.ToString());
            col.Append("); select coalesce(Scope_Identity(),@@IDENTITY);");
            parameters = pars.ToArray();
            return col.ToString();
        }

        /// <summary>
        /// Builds an UPDATE for the row with the given database ID; null columns are skipped, so
        /// empty fields in the file never clear values already stored.
        /// </summary>
        private string CreateUpdateStatement(out OleDbParameter[] parameters, string tableName, DataRow row, int id)
        {
            var val = new System.Text.StringBuilder();
            var pars = new List<OleDbParameter>();

            var table = row.Table;

            val.Length = 0;

            val.Append("update ");
            val.Append(tableName);
            val.Append(" set ");

            foreach (DataColumn c in table.Columns)
            {
                // columns ohne werde überspringen
                if (c.ColumnName.Equals("ID") || row.IsNull(c))
                    continue;

                val.Append(QuoteIdentifier(c.ColumnName));
                val.Append("=?,");

                var param = DataBase.CreateParameter(row[c], c.DataType);
                pars.Add(param);
            }

            val.Length--; // letztes Komma entfernen
            // The ID is an int appended as a literal; every other value goes through a parameter.
            val.Append(" where id=");
            val.Append(id);

            parameters = pars.ToArray();

            return val.ToString();
        }

        /// <summary>
        /// Wraps a name in brackets and doubles closing brackets, so a]b becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Inserts when id is null and returns the generated ID; otherwise updates that row and
        /// returns the given id unchanged.
        /// </summary>
        private int CommitRow(int? id, DataRow row, string tableName)
        {
            var cmd = GBDB.Instance.CreateCommand("");
            OleDbParameter[] parms;
            string sql;
            if (id == null)
                sql = CreateInsertStatement(out parms, tableName, row);
            else
                sql = CreateUpdateStatement(out parms, tableName, row, id.Value);
            cmd.CommandText = sql;
            cmd.Parameters.AddRange(parms);
            if (id == null)
                id = Convert.ToInt32(cmd.ExecuteScalar());
            else
                cmd.ExecuteNonQuery();
            return id.Value;
        }
    }
}
