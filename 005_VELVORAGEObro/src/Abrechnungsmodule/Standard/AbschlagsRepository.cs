/*
 * Loads the earlier invoices of the current order and its sub-orders into one table, with their
 * net, VAT, discount and payment totals. It also tracks which of those invoices are selected per
 * Kostenträger for advance-payment crediting. The table is built once, on the first read of
 * RechnungsTable: GetTable runs the SQL from GetSelect through CreateTable, rejects invoices whose
 * VAT rate cannot be assigned, fills Bruttobetrag, and marks rows as selected from the
 * RechnungsAuswahl dictionary stored on the shared VorschussAbschlagBerechnung. The public query
 * methods then filter this table by the Kostenträger in the static BerechnungsInfo, and
 * CopyAbschlägeTo gives another repository a copy of the table.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Collection;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    internal class AbschlagsRepository: IAbschlagsRepository
    {
        /// <summary>
        /// Holds the RechnungsAuswahl dictionary, which maps a Kostenträger ID to invoice IDs; the
        /// repository creates it when absent and reads it to mark rows as selected.
        /// </summary>
        private readonly VorschussAbschlagBerechnung berechnung;
        /// <summary>
        /// Deferred so the database is queried only on first use of RechnungsTable; not readonly
        /// because CopyAbschlägeTo replaces it on another instance with an already built table.
        /// </summary>
        private Lazy<DataTable> rechnungsTable;

        public AbschlagsRepository(VorschussAbschlagBerechnung berechnung)
        {
            this.berechnung = berechnung;
            rechnungsTable = new Lazy<DataTable>(() => GetTable());
        }

        public DataTable RechnungsTable
        {
            // The first read runs GetTable and its query; later reads return the same table
            // object, so row edits made by callers persist.
            get { return rechnungsTable.Value; }
        }

        /// <summary>
        /// Uses the invariant culture so the number is a valid SQL literal: under a German culture
        /// 7.5 would be written as "7,5" and break the comparisons in the query.
        /// </summary>
        private string GetFloatWithPoint(float value)
        {
            return value.ToString(NumberFormatInfo.InvariantInfo);
        }

        private string GetSelect()
        {
			// Invoice IDs put inside IN (...) twice: once to admit invoices credited into them,
			// and once to stop the recursion at them.
			string anrechnungsIds = GBDB.GetIdAuflistung(AbrechnungsartBerechnung.BerechnungsInfo.RechnungsIDs);
            // Excluded in the anchor query so the invoice being calculated never appears among its
            // own candidates.
            int aktuelleRechnungId = AbrechnungsartBerechnung.BerechnungsInfo.RechnungsID;
            // Fills two placeholders, matching the order itself and orders whose
            // #Auftrag#Hauptauftrag points to it, so invoices of sub-orders are included.
            int auftragsId = AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID;
            // Each of the four configured VAT rates is used twice: once to split VAT bookings into
            // one column per rate, once to collect VAT that matches none of them.
            string ustSatz = GetFloatWithPoint(GEObüroMain.GBEinstellungen.Umsatzsteuer);
			string ustSatzAlt = GetFloatWithPoint(GEObüroMain.GBEinstellungen.UmsatzsteuerAlt);
			string ustSatzErmäßigt = GetFloatWithPoint(GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt);
			string ustSatzErmäßigtAlt = GetFloatWithPoint(GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAlt);
            // Account matched for discount bookings; for example Skonto 10 and UstSatz 19 give a
            // Brutto-Skonto of round(10 * 119 / 100, 2) = 11.90.
            int konto_skonto_gegeben = GEObüroMain.GBEinstellungen.Skonto_gegeben.Nummer;

            // The recursive CTE starts from invoices of Vorgang rows with #Vorgangsart 2 or 3 that
            // belong to the order or its sub-orders and are either uncredited or credited into the
            // given IDs, then adds invoices credited into those, level by level. The inner query
            // sums bookings per invoice and booking type with the sign flipped: type modulo 100
            // equal to 1 or 2 is net, 3 is VAT, and types 201 and 202 on the discount account are
            // discount. The outer grouping merges the types into one row per invoice and drops
            // invoices with any booking of type -3.
            string sql = String.Format(@"
;With RechnungsReport(ID, #Rechnung#angerechnet_in, _RLevel) AS (
	select gbrechnung.ID, #Rechnung#angerechnet_in, 0 as _RLevel 
	from gbrechnung
	INNER JOIN GBAUFTRAG on GBAUFTRAG.ID = #auftrag
	INNER JOIN GBVorgang ON GBRechnung.#Vorgang=GBVorgang.ID
	where
	(
		#Rechnung#angerechnet_in is null
		OR
		#Rechnung#angerechnet_in IN ({0})
	)
	AND
		GBRechnung.ID <> {1}
	AND
		GBVorgang.#Vorgangsart IN (2,3)
	AND
	(
		GBAuftrag.ID={2}
		or
		GBAuftrag.#Auftrag#Hauptauftrag={3}
	)
	UNION ALL
	select e.ID, e.#Rechnung#angerechnet_in, _RLevel +1 
	from gbrechnung e 
	INNER JOIN RechnungsReport ON e.#Rechnung#angerechnet_in = RechnungsReport.ID 
			WHERE e.#Rechnung#angerechnet_in NOT IN ({4})
)

SELECT

	ID,
	#Adresse,
	#Auftrag,	
	Auswahl,
	#Vorgangsart,
	Datum,
	Ende,
	#Rechnung,
	_Nummer,
	#Rechnung#angerechnet_in,
	Abschnitt,
	_Stornierung, 
	Forderungsbetrag _Forderungsbetrag,
	Gezahlt,
	Nettobetrag,
	UstSatz,
	Umsatzsteuerbetrag,
	UmsatzsteuerbetragNormal,
	UmsatzsteuerbetragNormalAlt,
	UmsatzsteuerbetragVerringert,
	UmsatzsteuerbetragVerringertAlt,
	UmsatzsteuerbetragSonstige,
	Skonto,			
	round(Skonto * (UStSatz + 100)/100,2) [Brutto-Skonto],
	CASE WHEN ENDE IS NULL THEN Forderungsbetrag + Gezahlt ELSE 0 END Fehlbetrag

FROM
(
	SELECT

		ID,
		#Adresse,
		#Auftrag,
		Auswahl,
		#Vorgangsart,
		Datum,
		Ende,
		#Rechnung,
		_Nummer,
		#Rechnung#angerechnet_in,
		Abschnitt,
		max(_Stornierung) _Stornierung, 
		MAX(a.UstSatz) UstSatz,
		sum(Forderung) Forderungsbetrag,
		sum(Gezahlt) Gezahlt,
		sum(Nettobetrag) Nettobetrag,
		sum(Umsatzsteuerbetrag) Umsatzsteuerbetrag,
		sum(UmsatzsteuerbetragNormal) UmsatzsteuerbetragNormal,
		sum(UmsatzsteuerbetragNormalAlt) UmsatzsteuerbetragNormalAlt,
		sum(UmsatzsteuerbetragVerringert) UmsatzsteuerbetragVerringert,
		sum(UmsatzsteuerbetragVerringertAlt) UmsatzsteuerbetragVerringertAlt,
		sum(UmsatzsteuerbetragSonstige) UmsatzsteuerbetragSonstige,
		sum(Skonto) Skonto		

	FROM
	(		
		SELECT

			GBVorgang.ID, 
			GBVorgang.#Adresse, 
			GBVorgang.#Auftrag, 
			CAST ( 0 AS bit) as Auswahl, 
			GBVorgang.#Vorgangsart, 
			GBRechnung.Datum, 
			GBVorgang.Ende, 
			GBBuchung.#Rechnung, 
			MAX(GBBuchung.UstSatz) UstSatz,
			GBRechnung.Nummer as _Nummer,
			RechnungsReport.#Rechnung#angerechnet_in,
			GBAuftrag.Abschnitt, 

			CASE WHEN GBBuchung.#Buchungsart = -3 THEN 1 ELSE 0 END as _Stornierung,

			-SUM(GBBuchung.Betrag) AS 'Forderung', 

			-SUM(CASE WHEN GBBuchung.#Buchungsart = -1 THEN GBBuchung.Betrag ELSE 0 END) AS 'Gezahlt',

			-SUM(
				CASE GBBuchung.#Buchungsart % 100 
						WHEN 1 THEN GBBuchung.Betrag 
						WHEN 2 THEN GBBuchung.Betrag	ELSE 0 END) AS 'Nettobetrag',

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN GBBuchung.Betrag ELSE 0 END) AS 'Umsatzsteuerbetrag',

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN IIF(UstSatz={5}, GBBuchung.Betrag,0)	ELSE 0 END) AS 'UmsatzsteuerbetragNormal',

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN IIF(UstSatz={6}, GBBuchung.Betrag,0) ELSE 0 END) AS 'UmsatzsteuerbetragNormalAlt',

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN IIF(UstSatz={7}, GBBuchung.Betrag,0)	ELSE 0 END) AS 'UmsatzsteuerbetragVerringert',

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN IIF(UstSatz={8}, GBBuchung.Betrag,0) ELSE 0 END) AS 'UmsatzsteuerbetragVerringertAlt', 

			-SUM(CASE GBBuchung.#Buchungsart % 100
					WHEN 3 THEN IIF(UstSatz!={9}
						AND UstSatz!={10}
						AND UstSatz!={11}
						AND UstSatz!={12}, GBBuchung.Betrag,0) ELSE 0 END) AS 'UmsatzsteuerbetragSonstige',

			-SUM(CASE WHEN GBBuchung.#Konto={13} AND GBBuchung.#Buchungsart < 203 AND GBBuchung.#Buchungsart > 200
								THEN GBBuchung.Betrag ELSE 0 END) AS 'Skonto'

		FROM GBRechnung
		INNER JOIN GBBuchung ON GBRechnung.ID = GBBuchung.#Rechnung 
		INNER JOIN RechnungsReport ON RechnungsReport.ID = GBRechnung.ID 
		INNER JOIN GBAUFTRAG on GBAUFTRAG.ID = #auftrag 
		INNER JOIN GBVorgang ON GBRechnung.#Vorgang=GBVorgang.ID 
		GROUP BY
			GBVorgang.ID, GBVorgang.#Vorgangsart, GBVorgang.#Adresse, GBVorgang.#Auftrag, GBRechnung.Datum, GBVorgang.Ende, 
				GBBuchung.#Rechnung, GBRechnung.Nummer, RechnungsReport.#Rechnung#angerechnet_in, GBAuftrag.Abschnitt,GBBuchung.#Buchungsart,RechnungsReport._RLevel 
	) a
	group by ID, #Adresse, #Auftrag, Auswahl, #Vorgangsart, Datum, Ende, #Rechnung, _Nummer, #Rechnung#angerechnet_in,Abschnitt
	having max(_stornierung)=0
) b
ORDER BY Datum asc",
			anrechnungsIds,
			aktuelleRechnungId,
			auftragsId,
			auftragsId,
			anrechnungsIds,
			ustSatz,
			ustSatzAlt,
			ustSatzErmäßigt,
			ustSatzErmäßigtAlt,
			ustSatz,
			ustSatzAlt,
			ustSatzErmäßigt,
			ustSatzErmäßigtAlt,
			konto_skonto_gegeben);

            // Each result row also carries Fehlbetrag, which is Forderungsbetrag plus Gezahlt
            // while the Vorgang has no Ende date and 0 once it has one.
            return sql;
        }

        private DataTable CreateTable()
        {
            string sql = GetSelect();

            DataTable table = new DataTable();

            // The using block disposes the adapter right after the fill; column names and types
            // come from the query.
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(table);
            }

            // Added after the fill because the query does not return it, so it is DBNull in every
            // row; ordinal 2 places it directly after ID and #Adresse.
            table.Columns.Add("#Kostenträger", typeof(int));
            table.Columns["#Kostenträger"].SetOrdinal(2);
            // Filled for each row in GetTable from Nettobetrag and Umsatzsteuerbetrag.
            table.Columns.Add("Bruttobetrag", typeof(decimal));

            // Runs before any row is used, so a single invoice with unassignable VAT aborts the
            // whole load with an exception.
            CheckBuchungenForUstOhneZuordnung(table);

            return table;
        }
				
		/// <summary>
		/// UmsatzsteuerbetragSonstige holds VAT booked at a rate equal to none of the four
		/// configured rates; only a positive total triggers the exception, which names the first
		/// such invoice number.
		/// </summary>
		private void CheckBuchungenForUstOhneZuordnung(DataTable table)
		{
			var row = table.Rows.Cast<DataRow>().Where(row1 => (decimal)row1["UmsatzsteuerbetragSonstige"] > 0).FirstOrDefault();
			if (row != null)
            {
				throw new Exception($"Die Rechnung \"{row["_Nummer"]}\" enthält Umsatzsteuer-Buchungen denen kein Ust-Satz. zugeordnet werden kann.");
			}
		}

        private DataTable GetTable()
        {
            // Query, added columns and VAT check come first; the loop below relies on the
            // #Kostenträger and Bruttobetrag columns existing.
            DataTable dataTable = CreateTable();

            var kostenträgerItems = GBAbrechnungsmodule.Instance.KostenträgerItems;
            // IDs of the Kostenträger currently offered; a stored selection marks rows only for
            // IDs in this list.
            var kostenträger = GetKostenträger(kostenträgerItems);

            // Create Rechnungsauswahl, wenn noch nicht vorhanden 
            if (berechnung.RechnungsAuswahl == null)
            {
                // Runs only when no selection exists yet; an existing selection is left as it is.
                CreateRechnungsAuswahl(dataTable, kostenträgerItems);
            }

            foreach (DataRow row in dataTable.Rows)
            {
                // Column lookup by name is case-insensitive here, so "bruttobetrag" finds
                // Bruttobetrag; for example Nettobetrag 100 and Umsatzsteuerbetrag 19 give 119.
                row["bruttobetrag"] = ((decimal)row["nettobetrag"] + (decimal)row["umsatzsteuerbetrag"]);

                // Set Kostenträger-ID if not already done
                if (false.Equals(row["Auswahl"]))
                {
                    // The query returns Auswahl as 0 for every row, so each row is checked once
                    // against the stored selection.
                    AddToRechnungsAuswahl(kostenträgerItems, kostenträger, row);
                }
            }

            // Marks the computed amounts and selections as unchanged, so they do not appear as
            // pending edits in the row state.
            dataTable.AcceptChanges();

            // The HAVING clause keeps only rows where this value is 0, so the column carries no
            // information after the load.
            dataTable.Columns.Remove("_Stornierung");

            return dataTable;
        }

        /// <summary>
        /// The foreach casts each item to GBComboBoxKostenträger.KostenträgerItem, so an item of
        /// another IKostenträgerItem type raises InvalidCastException.
        /// </summary>
        private List<int> GetKostenträger(IEnumerable<IKostenträgerItem> items)
        {
            List<int> kostenträger = new List<int>();
            foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in items)
            {
                kostenträger.Add(kostenträgerItem.KostenträgerID);
            }
            return kostenträger;
        }

        /// <summary>
        /// Replaces the dictionary with a new one, then for each invoice row adds an empty list
        /// under the first Kostenträger whose address equals the row's #Adresse. Rows with
        /// #Kostenträger already set are skipped, and a Kostenträger already present is not added
        /// twice, so every key is unique.
        /// </summary>
        private void CreateRechnungsAuswahl(DataTable table, IKostenträgerItem[] kostenträgerItems)
        {
            berechnung.RechnungsAuswahl = new SerializableDictionary<int, List<int>>();

            // Kostenträger suchen
            foreach (DataRow dataRow in table.Rows)
            {
                foreach (IKostenträgerItem kItem in kostenträgerItems)
                {
                    if (!(dataRow["#Kostenträger"] is DBNull))
                        continue;

                    if (kItem.KostenträgerAdressID.Equals(dataRow["#Adresse"]))
                    {
                        if (berechnung.RechnungsAuswahl.ContainsKey(kItem.KostenträgerID))
                            break;

                        berechnung.RechnungsAuswahl.Add(kItem.KostenträgerID, new List<int>());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches every stored Kostenträger list for the row's invoice ID; if that Kostenträger
        /// is still offered, it assigns it and sets Auswahl. If several lists contain the invoice,
        /// the last matching key in enumeration order wins, and empty lists, as
        /// CreateRechnungsAuswahl leaves them, mark nothing.
        /// </summary>
        private void AddToRechnungsAuswahl(IKostenträgerItem[] kostenträgerItems, List<int> kostenträgerIDs, DataRow row)
        {
            foreach (int kostenträgerId in berechnung.RechnungsAuswahl.Keys)
            {
                if (!berechnung.RechnungsAuswahl[kostenträgerId].Contains((int)row["#Rechnung"]))
                    continue;

                if (kostenträgerIDs.Contains(kostenträgerId))
                {
                    row["#Kostenträger"] = kostenträgerId;
                    row["Auswahl"] = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty list unless a Kostenträger is selected; otherwise returns its selected
        /// invoices, followed by every invoice credited into them directly or through a chain of
        /// crediting.
        /// </summary>
        public IEnumerable<VorschussAbschlag> GetAusgewählteAbschlagRowsOfCurrentKostenträger()
        {
            var rows = new List<VorschussAbschlag>();

            if (!AbrechnungsartBerechnung.BerechnungsInfo.IsKostenträgerAusgewählt())
            {
                return rows;
            }

            string auswahlfilter = $"auswahl = 1 and [#Kostenträger] = {AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID}";

            // Reads RechnungsTable, so this call may trigger the database load.
            var goldenRows = RechnungsTable.Select(auswahlfilter);
            rows.AddRange(goldenRows.Select(row => new VorschussAbschlag(row)));

            if (rows.Count > 0)
            {
                // Candidates for the recursion are all rows credited into some invoice, whatever
                // Kostenträger they belong to.
                var angerechneteRows = RechnungsTable.Select($"[#Rechnung#angerechnet_in] IS NOT NULL").Select(row => new VorschussAbschlag(row)).ToList();
                // The IDs are copied first because AddAngerechneteAbschläge appends to rows, and
                // enumerating rows while it grows would throw.
                List<int> rechnungsIds = new List<int>();
                rechnungsIds.AddRange(rows.Select(abschlag => abschlag.RechnungId));
                foreach (int rechnungsId in rechnungsIds)
                {
                    AddAngerechneteAbschläge(rows, angerechneteRows, rechnungsId);
                }
            }
            else
            {
                rows.Clear();
            }

            return rows;
        }

        // Geht die gegebene Abschlags-Liste rekursiv durch und nimmt alle Abschläge dazu, die mit der gesuchten Rechnungs-ID rekursiv
        // referenziert werden. 
        private void AddAngerechneteAbschläge(List<VorschussAbschlag> abschläge, List<VorschussAbschlag> angerechneteAbschläge, int gesuchteRechnungsId)
        {
            foreach (var angerechneteAbschlag in angerechneteAbschläge)
            {
                if (gesuchteRechnungsId != angerechneteAbschlag.RechnungIdAngerechnetIn.Value)
                    continue;

                abschläge.Add(angerechneteAbschlag);

                AddAngerechneteAbschläge(abschläge, angerechneteAbschläge, angerechneteAbschlag.RechnungId);
            }
        }

        public int[] GetAusgewählteRechnungsIds()
        {
            // Same filter as for the selected rows above, but it does not first check
            // IsKostenträgerAusgewählt.
            var rows = RechnungsTable.Select("Auswahl=1 AND [#Kostenträger]=" + AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID.ToString());

            int[] result = new int[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                DataRow dataRow = rows[i];

                result[i] = (int)dataRow["#Rechnung"];
            }

            // Invoice IDs come back in the table's date order; the array is empty when no row
            // matches.
            return result;
        }

        public bool ExistDaten()
        {
            // Counts all loaded invoices, whatever their Kostenträger or selection; the first call
            // loads the table.
            return RechnungsTable.Rows.Count > 0;
        }

        public bool ExistDatenForKostenträger()
        {
            // True when any row is assigned to the current Kostenträger, whether or not it is
            // selected.
            return RechnungsTable.Select("[#Kostenträger]=" + AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID.ToString()).Length > 0;
        }

		public void CopyAbschlägeTo(IAbschlagsRepository repository)
		{
			// DataTable.Copy duplicates schema and rows, so later edits in either repository stay
			// separate. The target is cast to AbschlagsRepository, so another IAbschlagsRepository
			// implementation raises InvalidCastException; the target's Lazy is replaced, so it
			// never runs its own query.
			DataTable table = RechnungsTable.Copy();
			((AbschlagsRepository)repository).rechnungsTable = new Lazy<DataTable>(() => table);
		}
	}
}
