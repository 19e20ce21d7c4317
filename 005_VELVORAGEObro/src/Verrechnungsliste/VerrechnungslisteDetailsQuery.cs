/*
 * Supplies raw SQL for the work lines where an employee's company differs from the company of the
 * order worked on. Von and Bis are inlined into the text as ISO-8601 strings, so Parameters stays
 * null and both dates must be set before Select is read.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data.Queries;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    public class VerrechnungslisteDetailsQuery : ISelectQuery
    {
        public DateTime Von
        {
            get; set;
        }

        public DateTime Bis
        {
            get; set;
        }

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// The first statement collects matching lines into a temp table. It takes the hourly rate
        /// from an estimate for the order, staff group and inside/outside flag when one exists,
        /// otherwise the group rate for outside or inside work. The second statement groups the
        /// lines and computes Leistung as rate times hours in money. Bis is inclusive: Datum minus
        /// one day must fall before Bis, so with Bis at midnight, times during that day pass and
        /// midnight of the next day does not.
        /// </summary>
        public string Select => 
            $@"
SELECT
	GBMitarbeiter.#Firma,
	GBAuftrag.#Firma as #Firma#für_Firma,
	#Mitarbeiter,
	Datum Tagebuch#Datum,
	GBTagezeile.ID _Tagebuch#Datum,
	GBTagezeile.#Auftrag,
	#Tätigkeitsart,
	_Ist#Dauer Stunden,
	isnull(GBSchätzung.Stundensatz,
	(CASE WHEN GBTätigkeitsart.Aussen=1 THEN StundensatzAussen ELSE StundensatzInnen END)) Stundensatz,
	_Kosten Kosten,
	cast(GBTagezeile.Bemerkung as varchar(max)) Bemerkung

INTO #verrechnungsliste

FROM GBTagezeile

JOIN GBTätigkeitsart ON GBTätigkeitsart.ID=GBTagezeile.#Tätigkeitsart AND {GBTagezeile.FilterForNoInfo("GBTätigkeitsart")}
JOIN GBMitarbeiter on GBMitarbeiter.ID = #Mitarbeiter
JOIN GBAuftrag on GBAuftrag.ID = GBTagezeile.#Auftrag
JOIN GBAuftragsart on GBAuftragsart.ID = #Auftragsart

JOIN GBMitarbeitergruppeStundensatz 
	ON GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe = GBMitarbeiter.#Mitarbeitergruppe
	AND GBMitarbeitergruppeStundensatz.#Stundensatz = GBAuftrag.#Stundensatz

LEFT JOIN GBSchätzung 
	ON GBSchätzung.#Auftrag=GBAuftrag.ID 
	AND GBSchätzung.#Mitarbeitergruppe=GBMitarbeiter.#Mitarbeitergruppe
	AND GBSchätzung.Aussen=GBTätigkeitsart.Aussen

WHERE GBMitarbeiter.#Firma != GBAuftrag.#Firma
	AND Datum >= '{Von.ToIso8601()}'
	AND DATEADD(day, -1, Datum) < '{Bis.ToIso8601()}'

ORDER BY
	GBMitarbeiter.#Firma,
	GBAuftrag.#Firma,
	GBMitarbeiter.Name,
	Datum;

SELECT
	#Firma,
	#Firma#für_Firma,
	#Mitarbeiter,
	Tagebuch#Datum,
	_Tagebuch#Datum,
	#Auftrag,
	#Tätigkeitsart,
	Stunden,
	Stundensatz,
	sum(cast (Stundensatz*Stunden as money)) Leistung,
	sum(Kosten) Kosten,
	cast (grouping(#Firma#für_Firma) as bit) _isSumme,
	Bemerkung
FROM #verrechnungsliste 
GROUP BY
	#Firma,
	#Firma#für_Firma,
	#Mitarbeiter,
	Tagebuch#Datum,
	_Tagebuch#Datum,
	#Auftrag,
	#Tätigkeitsart,
	Stunden,
	Stundensatz,
	Bemerkung;

DROP TABLE #verrechnungsliste;";

        public string TableSelect => null;
    }
}
