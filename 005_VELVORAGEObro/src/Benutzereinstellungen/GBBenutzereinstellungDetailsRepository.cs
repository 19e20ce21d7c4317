/*
 * Data access for detail rows of a user setting, keyed by setting id and Identifier, built on
 * DataTableRepository. Detail rows can be read as a lazy sequence. Deletes made through the
 * adapter are turned into direct deletes by setting id and Identifier. Upsert updates the data of
 * an existing row or inserts a new one, adding an XML declaration to the data first.
 */
namespace VELVORA.GEObüro.Benutzereinstellungen
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;

    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Data;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Windows.Forms.Controls;

    public class GBBenutzereinstellungDetailsRepository : DataTableRepository
    {

        /// <summary>
        /// Prepended by ToXml to data that lacks a declaration.
        /// </summary>
        private const string xmlStart = "<?xml version=\"1.0\"?>";

        public GBBenutzereinstellungDetailsRepository(
            IDbConnector connector,
            BenutzereinstellungDetailsQuery query) : base(connector, query) { }

        internal IEnumerable<BenutzereinstellungenDetail> GetIdentifierDataFor(int benutzerEinstellungId)
        {
            // The iterator runs the query on first enumeration and disposes the command and reader
            // when enumeration ends or is abandoned.
            string sql = $@"
SELECT Identifier, Data, Name, Control, DataType
FROM GBBenutzereinstellungenDetails
WHERE #Benutzereinstellungen={benutzerEinstellungId};
";
            using OleDbCommand cmd = connector.CreateCommand(sql);
            using OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                yield return new BenutzereinstellungenDetail
                {
                    Identifier = (string)reader[0],
                    Data = (string)reader[1],
                    Name = (string)reader[2],
                    Control = (string)reader[3],
                    DataType = (string)reader[4]
                };
            }
        }

        protected override void OnAdapterCreated(OleDbDataAdapter adapter)
        {
            base.OnAdapterCreated(adapter);
            // Hooks every adapter the base class creates so that its deletes go through the
            // handler.
            adapter.RowUpdating += this.Adapter_RowUpdating;
        }

        private void Adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            // Only deletes are handled here; inserts and updates go through the adapter's own
            // commands.
            if (e.StatementType == StatementType.Delete)
            {
                DataRow row = e.Row;
                string sql = @"
DELETE GBBenutzereinstellungenDetails
WHERE #Benutzereinstellungen=? AND Identifier=?;
";
                // The Original version is read because a deleted row's current values cannot be
                // accessed.
                object id = row["#Benutzereinstellungen", DataRowVersion.Original];
                object identifier = row["Identifier", DataRowVersion.Original];
                _ = this.connector.ExecuteNonQuery(sql, id, identifier);
                // AcceptChanges clears the row's deleted state, and SkipCurrentRow stops the
                // adapter from running its own delete for it.
                e.Row.AcceptChanges();
                e.Status = UpdateStatus.SkipCurrentRow;
            }
        }

        private string ToXml(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }
            // The check ignores case; e.g. "<Layout/>" becomes "<?xml version=\"1.0\"?><Layout/>",
            // and null or empty data is returned unchanged.
            if (!data.StartsWith("<?xml ", System.StringComparison.OrdinalIgnoreCase))
            {
                data = xmlStart + data;
            }
            return data;
        }

        internal void Upsert(int id, BenutzereinstellungenDetail detail)
        {
            // The UPDATE runs first and the INSERT only if no row matched. The positional
            // parameters are bound in order: data, id and Identifier for the UPDATE, then six
            // values for the INSERT.
            string sql = @"
UPDATE GBBenutzereinstellungenDetails
SET data=?
WHERE #Benutzereinstellungen=? AND Identifier=?;

IF (@@ROWCOUNT = 0)
BEGIN

	INSERT INTO GBBenutzereinstellungenDetails(#Benutzereinstellungen, Identifier, data, name, Control, DataType)
	VALUES(?,?,?,?,?,?);

END

SELECT @@ROWCOUNT;
";
            string data = ToXml(detail.Data);
            // The returned row count is discarded.
            _ = this.connector.ExecuteScalar<int>(sql, data, id, detail.Identifier, id, detail.Identifier, data, detail.Name, detail.Control, detail.DataType);
        }
    }
}
