/*
 * Builds a SQL batch for a schedule of open Vorgang rows. It collects each row with its Auftrag,
 * Gemarkung and outstanding amount into a temp table, then reads them back sorted, counts distinct
 * Auftrag values and drops the table. The Select getter rebuilds the text on every read, using the
 * current filter properties, the firma selection and the filter delegate at that moment.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.Terminplan
{
    public class TerminplanQuery : ISelectQuery
    {
        readonly IFirmaSelection firma;
        /// <summary>
        /// Called on every read of Select. An empty result adds nothing; any other text is wrapped
        /// so rows without an Auftrag still pass.
        /// </summary>
        readonly Func<string> getAuftragFilter;

        public TerminplanQuery(IFirmaSelection firma, Func<string> getAuftragFilter)
        {
            this.firma = firma;
            this.getAuftragFilter = getAuftragFilter;
        }

        public int? VorgangsartId { get; set; }
        public DateTime? DatumVon { get; set; }
        public DateTime? DatumBis { get; set; }

        /// <summary>
        /// Null because every filter value is written straight into the SQL text.
        /// </summary>
        public IEnumerable<object> Parameters => null;
        public string Select
        {
            get
            {
                // offen is Summe minus gezahlt, and gezahlt negates Buchungsart -1 amounts:
                // bookings of 100 plus a -40 payment give 100 - 40 = 60.
                var sql =
@"
SELECT GBVorgang.ID _Vorgang#Datum, Datum Vorgang#Datum, Frist, GBVorgang.#Benutzer#Bearbeiter, GBVorgang.#Auftrag,
	GBAuftrag.Nummer _Auftrag, #Auftragsart, Objekt, Bemerkung,
	CASE WHEN Frist IS NULL THEN Datum ELSE Frist END _Zeitpunkt,
	GBVorgang.#Adresse, #Gemarkung, Flur, Flurstück,
	CONVERT(Money, Summe - gezahlt) offen, #Vorgangsart
INTO #terminplan
FROM GBVorgang
LEFT JOIN GBAuftrag ON GBVorgang.#Auftrag = GBAuftrag.ID
LEFT JOIN GBAuftragGemarkung ON GBAuftragGemarkung.#Auftrag = GBAuftrag.ID
LEFT JOIN GBAuftragsart ON GBAuftrag.#Auftragsart = GBAuftragsart.ID
LEFT JOIN (
	SELECT #vorgang,
		SUM(CASE WHEN #Buchungsart BETWEEN 0 AND 200 THEN betrag ELSE 0 END) Summe,
		SUM(CASE WHEN #Buchungsart = -1 THEN -betrag ELSE 0 END) gezahlt
	FROM gbrechnung
	JOIN gbbuchung ON gbrechnung.id = gbbuchung.#rechnung
	GROUP BY gbrechnung.id, #vorgang) r ON gbvorgang.id = r.#vorgang
WHERE Ende IS NULL";
                if (VorgangsartId.HasValue)
                {
                    sql += $" AND #Vorgangsart = {VorgangsartId.Value}";
                }

                var firmaId = firma.FirmaId;
                // A FirmaId of -1, like ExistFirma returning false, leaves the firma condition
                // out.
                if (firma.ExistFirma() && firmaId != -1)
                {
                    sql += $" AND GBAuftrag.#Firma = {firmaId}";
                }

                if (DatumVon.HasValue)
                {
                    // Uses the same Frist-else-Datum expression as _Zeitpunkt, formatted with the
                    // invariant culture so the literal does not depend on the thread culture.
                    sql += $" AND CASE WHEN Frist IS NULL THEN Datum ELSE Frist END >= '{DatumVon.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture)}'";
                }

                if (DatumBis.HasValue)
                {
                    sql += $" AND CASE WHEN Frist IS NULL THEN Datum ELSE Frist END <= '{DatumBis.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture)}'";
                }

                var auftragFilter = getAuftragFilter();
                if (!string.IsNullOrEmpty(auftragFilter))
                {
                    sql += " AND (gbauftrag.id IS NULL OR " + auftragFilter + ")";
                }

                // Returns two result sets: rows ordered by _Zeitpunkt then _Auftrag, followed by
                // the distinct Auftrag count.
                sql +=
@";
SELECT *
FROM #terminplan
ORDER BY _Zeitpunkt, _Auftrag;
SELECT COUNT(DISTINCT #Auftrag)
FROM #terminplan;
DROP TABLE #terminplan";
                return sql;
            }
        }
        public string TableSelect { get => null; }
    }
}
