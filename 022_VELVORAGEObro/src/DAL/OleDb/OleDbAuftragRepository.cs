/*
 * Reads and writes orders (GBAuftrag) and their user-defined columns with OleDb SQL sent through
 * the shared connector. Lookups return scalar values or one mapped GBAuftrag. CreateBy inserts a
 * row and then reloads it through Get. SetUserdefined grows the GBAuftragUserdaten table at
 * runtime: it adds the column, widens it for long strings and then writes the value, and these
 * three statements must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.OleDb
{
    public partial class OleDbAuftragRepository : IAuftragRepository
    {
        private readonly IDbConnector connector;

        public OleDbAuftragRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public bool Exist(string nummer)
        {
            // A null number is sent as an empty string; the result is true when at least one order
            // has this number.
            return connector.ExecuteScalar<int>(@"
SELECT Count(ID)
FROM GBAuftrag
WHERE Nummer = ?", nummer ?? string.Empty) > 0;
        }

        public string GetAuftragsNummer(DateTime date, int auftragsID)
        {
            string query = $@"
select Nummer
from GBAuftrag
where gesperrt_seit< ? and ID= ?";
            // The ? placeholders bind by position: the date first, then the ID.
            return connector.ExecuteScalar<string>(query, date, auftragsID);
        }

        public IEnumerable<string> GetAuftragUserdatenSpalten()
        {
            // Lists the user data table's column names in brackets, leaving out the key column
            // _#Auftrag that links each row to its order. The method is an iterator, so the query
            // runs only when the result is first enumerated.
            var query = $@"
				select '['+name+']' from sys.columns 
				where object_id = (select object_id from sys.tables where sys.tables.name = 'GBAuftragUserdaten')
				and name <> '_#Auftrag'";
            var table = new DataTable();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query))
            {
                adapter.Fill(table);
            }
            foreach (DataRow row in table.Select())
            {
                yield return (string) row[0];
            }
        }

        public bool IsTätigkeitsartErlaubt(int auftragId, int tätigkeitsartId)
        {
            var query = $@"
SELECT COUNT(a.ID) Anzahl
FROM GBAuftrag a
JOIN GBAuftragsartTätigkeitsart at ON a.#Auftragsart=at.#Auftragsart
WHERE at.#Tätigkeitsart={tätigkeitsartId} AND a.ID={auftragId};
";
            return connector.ExecuteScalar<int>(query) == 0;
        }

        /// <summary>
        /// Same defaults as the EF repository (subject from the order type's name, the first hourly
        /// rate, the order type's firm), but OleDb has no pending changes, so the row is inserted
        /// at once.
        /// </summary>
        public GBAuftrag CreateBy(string nummer, int auftragsartId, string betreff)
        {
            // Insert and SCOPE_IDENTITY run in one batch, so the ID read back is the one created
            // by this insert; the parameters bind in order as number, subject, order type ID.
            var id = connector.ExecuteScalar<int>(@"
INSERT INTO GBAuftrag (Nummer, #Auftragsart, Betreff, #Stundensatz, #Firma)
SELECT ?, a.ID, ISNULL(?, a.Name), (SELECT TOP 1 ID FROM GBStundensatz), a.#Firma
FROM GBAuftragsart a
WHERE a.ID = ?;
SELECT CAST(SCOPE_IDENTITY() AS int);", nummer, betreff, auftragsartId);
            return Get(id);
        }

        /// <summary>
        /// Fills the order's key fields; null when no order has this ID.
        /// </summary>
        public GBAuftrag Get(int id)
        {
            var table = new DataTable();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter($@"
SELECT ID, Nummer, Betreff, #Auftragsart, #Stundensatz, #Firma
FROM GBAuftrag
WHERE ID={id}"))
            {
                adapter.Fill(table);
            }
            if (table.Rows.Count == 0)
                return null;
            var row = table.Rows[0];
            return new GBAuftrag
            {
                ID = (int)row["ID"],
                Nummer = row["Nummer"] as string,
                Betreff = row["Betreff"] as string,
                C_Auftragsart = (int)row["#Auftragsart"],
                C_Stundensatz = (int)row["#Stundensatz"],
                C_Firma = (int)row["#Firma"]
            };
        }

        /// <summary>
        /// Same rules as the EF repository: dots are removed and spaces become underscores, the
        /// column is added to GBAuftragUserdaten when missing, then the order's row is updated or
        /// inserted.
        /// </summary>
        public void SetUserdefined(int auftragId, string name, object value)
        {
            // For example "Proj. Nr" becomes "Proj_Nr" and then the column "[Proj_Nr]"; a closing
            // bracket inside the name is doubled to "]]" so it stays inside the brackets.
            name = name.Replace(".", "").Replace(" ", "_");
            var column = "[" + name.Replace("]", "]]") + "]";
            // A bool maps to bit and an int to INT. A string maps to varchar of at least 50, so an
            // 80-character value gives varchar(80). Anything else maps to varchar(max).
            string dbType = value is bool ? "bit" : value is int ? "INT" : value is string ? $"varchar({Math.Max(50, value.ToString().Length)})" : "varchar(max)";
            connector.ExecuteNonQuery($@"
IF NOT EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE [TABLE_NAME] = 'GBAuftragUserdaten' AND [COLUMN_NAME] = ?)
  ALTER TABLE [GBAuftragUserdaten] ADD {column} {dbType} NULL;", name);
            // Widens an existing varchar column when its length lies between 1 and the value's
            // length minus 1. For example, varchar(50) with an 80-character value falls in 1..79
            // and becomes varchar(80). varchar(max) reports -1 and is left as it is.
            if (value is string)
                connector.ExecuteNonQuery($@"
IF EXISTS(SELECT TOP 1 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE [TABLE_NAME] = 'GBAuftragUserdaten' AND [COLUMN_NAME] = ? AND [DATA_TYPE] = 'varchar' AND [CHARACTER_MAXIMUM_LENGTH] BETWEEN 1 AND ?)
  ALTER TABLE [GBAuftragUserdaten] ALTER COLUMN {column} {dbType} NULL;", name, ((string)value).Length - 1);
            // A bool is stored as "1" or "0", a string or int as its text, null stays null, and
            // other values are formatted with the invariant culture.
            object dbValue = value is bool ? ((bool)value ? "1" : "0") : value is string || value is int ? value.ToString() : value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            // The order ID is passed three times and the value twice because every positional ?
            // needs its own argument.
            connector.ExecuteNonQuery($@"
IF EXISTS(SELECT _#Auftrag FROM GBAuftragUserdaten WHERE _#Auftrag = ?)
  UPDATE [GBAuftragUserdaten] SET {column} = ? WHERE _#Auftrag = ?;
ELSE
  INSERT [GBAuftragUserdaten] (_#Auftrag, {column}) VALUES (?, ?);", auftragId, dbValue, auftragId, auftragId, dbValue);
        }

        public bool IsArchiviert(int auftragId)
        {
            var query = $@"
SELECT archiviert
FROM GBAuftrag
WHERE ID={auftragId};
";
            // A null archiviert value reads as false.
            return connector.ExecuteScalar<bool?>(query).GetValueOrDefault();
        }
    }
}
