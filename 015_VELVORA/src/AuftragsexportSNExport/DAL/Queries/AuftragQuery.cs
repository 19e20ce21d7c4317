/*
 * Selects one row for the order in AuftragId with its number, display name, location, the address
 * behind its firm, its order type and its earliest and latest process dates.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
    class AuftragQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters { get; }

        /// <summary>
        /// Name appends '+' and Abschnitt, so Nummer N with Abschnitt 2 gives 'N+2' and a NULL
        /// Abschnitt gives 'N'. vFirst is the earliest GBVorgang with Vorgangsart 1 and vLast the
        /// latest of any kind; OUTER APPLY leaves both NULL when none exist, while the inner joins
        /// drop the row when type, firm or firm address is missing.
        /// </summary>
        public string Select => $@"
select
		GBAuftrag.Id,
		GBAuftrag.Nummer,
    GBAuftrag.Nummer+isnull('+'+cast(GBAuftrag.Abschnitt as varchar),'') as Name,
    GBAuftrag.Lage,
    GBAdresse.Firma,
		GBAdresse.ID as FirmaAdresseId,
    GBAuftragsart.Name as Auftragsart,
    GBAuftragsart.Kurzname as AuftragsartKurzname,
		vFirst.AuftragsErstellungsDatum,
    vLast.AuftragsAenderungsDatum,
    GBAuftrag.Abschnitt

from gbauftrag
inner join GBAuftragsart on GBAuftrag.#Auftragsart = GBAuftragsart.ID
inner join GBFirma   ON GBFirma.ID = GBAuftrag.#Firma
inner join GBAdresse ON GBAdresse.ID = GBFirma.#Adresse
OUTER APPLY (
    SELECT TOP (1)
        v.Datum as AuftragsErstellungsDatum
    FROM GBVorgang v
    WHERE v.#Auftrag = GBAuftrag.ID
      AND v.#Vorgangsart = 1
    ORDER BY v.Datum ASC
) vFirst

OUTER APPLY (
    SELECT TOP (1)
        v.Datum AS AuftragsAenderungsDatum
    FROM GBVorgang AS v
    WHERE v.#Auftrag = GBAuftrag.ID
    ORDER BY v.Datum DESC
) AS vLast
where GBAuftrag.ID = {AuftragId}
";

        public string TableSelect { get; }

        public int AuftragId { get; internal set; }
    }
}
