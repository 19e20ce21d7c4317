/*
 * Reads invoice and booking data for a finance export and keeps booking-mark numbers in
 * GBAbgabeart. SFibuData owns the database connector and runs the query text that a subclass
 * supplies through GetQuery, filling a DataTable in CreateTable. It also checks for an optional
 * Leistungsdatum column, tests whether a booking mark was used in the last nine years, and reads
 * or writes the next booking-mark number. XfData supplies the invoice query, joining address
 * communication SQL obtained from its address manager, and offers ID-to-name maps for titles and
 * countries.
 */
using System;
using System.Data;
using System.Data.OleDb;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;

namespace VELVORA.GEObüro.Data.SFibu
{
    public abstract class SFibuData : ISFibuData
    {
        #region Members

        protected readonly IDbConnector connector;

        #endregion

        #region abstracts

        /// <summary>
        /// Returns the complete select for CreateTable; firma and stichTag are passed through
        /// unchanged from CreateTable.
        /// </summary>
        protected abstract string GetQuery (int firma, DateTime stichTag);
        #endregion
        #region Constructors

        public SFibuData (IDbConnector connector)
        {
            this.connector = connector;
        }
        #endregion Constructors

        #region DataFunctions


        /// <summary>
        /// The adapter is disposed after Fill; the table's columns come from whatever the subclass
        /// query selects.
        /// </summary>
        public DataTable CreateTable (int firmaId, DateTime stichTag)
        {
            var dataTable = new DataTable ();

            var select = this.GetQuery (firmaId, stichTag);

            using (var adapter = this.connector.CreateDataAdapter (select))
            {
                adapter.Fill (dataTable);
            }

            return dataTable;
        }

        public bool HasLeistungsdatum ()
        {
            var ret = false;
            using (var reader = connector.CreateCommand ("exec sp_columns @table_name = GBAuftragUserdaten").ExecuteReader ())
            {
                while (reader.Read ())
                {
                    // sp_columns returns the column name at ordinal 3; the comparison ignores case
                    // and all rows are still read after a match.
                    if (reader.GetString (3).ToLower () == "leistungsdatum")
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        public bool ExistsBuchZeichen (String buchungszeichen)
        {
            // An empty mark returns false without querying.
            if (buchungszeichen.Length > 0)
            {
                // Only invoices dated within nine years before the current Central European time
                // count; quotes in the mark are doubled.
                var query = $@"
select count(*) 
from GBRechnung 
where Datum > dateadd(yy, -9, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) and Buchungszeichen='{buchungszeichen.Replace ("'", "''")}'";
                return connector.ExecuteScalar<int> (query) > 0;
            }
            return false;
        }

        /// <summary>
        /// With an abgabeartId the row is chosen by that ID; otherwise it is found through the
        /// order's Auftragsart. All four outputs stay -1 when no row matches, and only the first
        /// row is read.
        /// </summary>
        public void GetBuchzeichenDaten (string abgabeartId, int auftragId,
          out int nächsteBuchzeichenNummer, out int letzteBuchzeichenNummer,
          out int abgabeart, out int abgabeartID)
        {
            var query = @"
select GBAbgabeart.ID, GBAbgabeart.Nummer, nächste_Buchzeichennummer, letzte_Buchzeichennummer 
from GBAbgabeart ";

            if (abgabeartId != null)
                query += $"where id='{abgabeartId.Replace ("'", "''")}'";
            else
                query += $@"
	join GBAuftragsart on GBAbgabeart.ID=GBAuftragsart.#Abgabeart
	join GBAuftrag On GBauftrag.#Auftragsart=GBAuftragsart.ID
	where GBAuftrag.ID=" + auftragId;

            nächsteBuchzeichenNummer = -1;
            letzteBuchzeichenNummer = -1;

            abgabeart = -1;
            abgabeartID = -1;
            using (var reader = this.connector.CreateCommand (query).ExecuteReader ())
            {
                if (reader.Read ())
                {
                    nächsteBuchzeichenNummer = (int)reader["nächste_Buchzeichennummer"];
                    letzteBuchzeichenNummer = (int)reader["letzte_Buchzeichennummer"];
                    abgabeart = (int)reader["Nummer"];
                    abgabeartID = (int)reader["ID"];
                }
            }
        }
        /// <summary>
        /// Writes the given value as is, so the caller passes the already increased number.
        /// </summary>
        public void BuchzeichennummerErhöhen (int nächsteBuchzeichenNummer, int abgabeartID)
        {
            var cmd = this.connector.CreateCommand (
                $"update GBAbgabeart set nächste_Buchzeichennummer={nächsteBuchzeichenNummer} where ID={abgabeartID}");
            cmd.ExecuteNonQuery ();
        }

        #endregion
    }

    /// <summary>
    /// Finance export variant whose query reads invoices with summed bookings and full address
    /// data.
    /// </summary>
    public class XfData : SFibuData, IXfData
    {

        #region Members
        private readonly IAdressDataManager adressDataManager;
        #endregion

        #region Constructors

        public XfData (IDbConnector connector, IAdressDataManager adressDataManager) :
            base (connector)
        {
            this.adressDataManager = adressDataManager;
        }

        #endregion Constructors

        #region DataFunctions

        #region SFibu

        /// <summary>
        /// Bookings with positive type not ending in 3 (modulo 100), nonzero amount, buchen=1 and
        /// dated strictly before stichTag are summed per invoice and VAT rate, so 100 and 50 at 19%
        /// plus 20 at 7% yield two rows of 150 and 20. A negative firma disables the company
        /// filter.
        /// </summary>
        protected override string GetQuery (int firma, DateTime stichTag)
        {
            return
$@"
select gbrechnung.Buchungszeichen, gbrechnung.nummer, gbrechnung.#auftrag, gbbuchung.betrag,
	gbbuchung.ustSatz,gbvorgang.datum,
	isnull(gbvorgang.frist, gbvorgang.datum) frist,
	gbbenutzer.kurzname Benutzer,
	gbadresse.*,
	komm.*,
	gbadresseuserdaten.*,
	gbauftrag.nummer auftragsnummer, gbauftragsart.Finanzposition, storno.Nummer StornoNummer
from gbrechnung
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert

join (

	select #rechnung, sum(betrag) Betrag, ustSatz
	from gbbuchung
	where #Buchungsart>0 and #Buchungsart%100 != 3 and Betrag<>0 and Datum<'{stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' and buchen=1
	group by #rechnung, ustSatz

) gbbuchung on gbrechnung.id=gbbuchung.#rechnung

join gbvorgang on gbvorgang.id=gbrechnung.#vorgang
join gbbenutzer on #benutzer#bearbeiter = gbbenutzer.id
join gbadresse on gbadresse.id=gbvorgang.#adresse
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
left join ({this.adressDataManager.AdressKommunikationSELECT}) komm on komm.#adresse=gbadresse.id
left join gbadresseuserdaten on _#adresse=gbadresse.id

where 1=1 {(firma >= 0 ? "and gbrechnung.#Firma=" + firma : " ")}
order by gbrechnung.nummer";
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated ID.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> CreateTitelHash ()
        {
            var hash = new System.Collections.Generic.Dictionary<int, string> ();
            using (var cmd = connector.CreateCommand ("select ID, Name from GBTitel"))
            {
                using (var reader = cmd.ExecuteReader ())
                {
                    while (reader.Read ())
                    {
                        hash.Add ((int)reader[0], (string)reader[1]);
                    }
                }
            }
            return hash;
        }
        public System.Collections.Generic.Dictionary<int, string> CreateLandHash ()
        {
            var hash = new System.Collections.Generic.Dictionary<int, string> ();
            using (var cmd = connector.CreateCommand ("select ID, Kurzname from GBLand"))
            {
                using (var reader = cmd.ExecuteReader ())
                {
                    while (reader.Read ())
                    {
                        hash.Add ((int)reader[0], (string)reader[1]);
                    }
                }
            }
            return hash;
        }

        /// <summary>
        /// Returns the Firma field of one address, read as a single scalar.
        /// </summary>
        public string GetFirma (int adressID)
        {
            return this.connector.ExecuteScalar<string> ("select Firma from gbadresse where ID=" + adressID);
        }
        #endregion
        #endregion
    }
}
