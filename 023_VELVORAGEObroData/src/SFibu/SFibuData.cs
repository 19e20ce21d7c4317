/*
 * Shared base for the financial export data classes. Each subclass supplies the SQL text through
 * GetQuery, and CreateTable runs that text through the shared connector and returns the filled
 * table. The other members read and store booking-reference numbering per Abgabeart, check whether
 * a booking reference was used by recent invoices, and check for a Leistungsdatum column.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.SFibu
{
    public abstract class SFibuData : ISFibuData
    {
        protected readonly IDbConnector connector;

        public SFibuData(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// firmaId and stichTag go straight to the subclass's GetQuery, and the adapter is disposed
        /// once Fill has loaded all rows.
        /// </summary>
        public DataTable CreateTable(int firmaId, DateTime stichTag)
        {
            var dt = new DataTable();
            string s = GetQuery(firmaId, stichTag);
            using (var adapter = connector.CreateDataAdapter(s))
            {
                adapter.Fill(dt);
            }
            return dt;
        }
        protected abstract string GetQuery(int firma, DateTime stichTag);

        /// <summary>
        /// Lists the columns of GBAuftragUserdaten through sp_columns, whose fourth column (index
        /// 3) is the column name. The comparison ignores case through ToLower. Every row is read,
        /// and the result is false when none matches.
        /// </summary>
        public bool HasLeistungsdatum()
        {
            var found = false;
            using (var reader = connector.CreateCommand("exec sp_columns @table_name = GBAuftragUserdaten").ExecuteReader()) {
                while (reader.Read()) {
                    if (reader.GetString(3).ToLower() == "leistungsdatum")
                        found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// An empty reference returns false without a query. Otherwise the query counts invoices
        /// with this reference dated within the last nine years before the current Central European
        /// time, and any count above zero gives true.
        /// </summary>
        public bool ExistsBuchZeichen(string buchungszeichen)
        {
            if (buchungszeichen.Length > 0) {
                string s = @"
select count(*) 
from GBRechnung 
where Datum > dateadd(yy, -9, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) and Buchungszeichen=?";
                var command = connector.CreateCommand(s);
                command.Parameters.AddWithValue("?", buchungszeichen);
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
            return false;
        }

        /// <summary>
        /// With an abgabeartId, the Abgabeart row is looked up by ID as a parameter; when it is
        /// null, the row is found through the order's order type instead. Only the first row is
        /// read, and all four outputs stay -1 when no row is found.
        /// </summary>
        public void GetBuchzeichenDaten(string abgabeartId, int auftragId, out int nächsteBuchzeichenNummer, out int letzteBuchzeichenNummer, out int abgabeart, out int abgabeartID)
        {
            var query =@"
select GBAbgabeart.ID, GBAbgabeart.Nummer, nächste_Buchzeichennummer, letzte_Buchzeichennummer 
from GBAbgabeart ";
            query += abgabeartId != null ? "where id=?" : @"
	join GBAuftragsart on GBAbgabeart.ID=GBAuftragsart.#Abgabeart
	join GBAuftrag On GBauftrag.#Auftragsart=GBAuftragsart.ID
	where GBAuftrag.ID=" + auftragId;

            nächsteBuchzeichenNummer = -1;
            letzteBuchzeichenNummer = -1;
            abgabeart = -1;
            abgabeartID = -1;

            var command = connector.CreateCommand(query);
            if (abgabeartId != null)
                command.Parameters.AddWithValue("?", abgabeartId);

            using (var reader = command.ExecuteReader()) {
                if (reader.Read()) {
                    nächsteBuchzeichenNummer = (int)reader["nächste_Buchzeichennummer"];
                    letzteBuchzeichenNummer = (int)reader["letzte_Buchzeichennummer"];
                    abgabeart = (int)reader["Nummer"];
                    abgabeartID = (int)reader["ID"];
                }
            }
        }

        /// <summary>
        /// Stores nächsteBuchzeichenNummer exactly as given, with no increment here, so the value
        /// passed must already be the next one.
        /// </summary>
        public void BuchzeichennummerErhöhen(int nächsteBuchzeichenNummer, int abgabeartID)
        {
            string query = $"update GBAbgabeart set nächste_Buchzeichennummer={nächsteBuchzeichenNummer} where ID={abgabeartID}";
            connector.CreateCommand(query).ExecuteNonQuery();
        }
    }
}
