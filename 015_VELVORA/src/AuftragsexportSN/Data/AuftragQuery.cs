/*
 * Builds the SQL that reads one order by AuftragId, with its type, company address, creation date
 * and last change date.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSN.Data
{
	class AuftragQuery : ISelectQuery
	{
		public IEnumerable<object> Parameters => null;

		/// <summary>
		/// Name appends "+Abschnitt": Nummer 123 with Abschnitt 2 gives "123+2". A null Abschnitt
		/// makes the sum null, and isnull then adds ''. The creation date is the earliest Vorgang
		/// with Vorgangsart 1; the change date is the latest Vorgang of any type. OUTER APPLY
		/// leaves either date null when no Vorgang matches. The inner joins drop an order that
		/// lacks a type, company or address.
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

		public string TableSelect => null;

		public int AuftragId { get; internal set; }
	}
}
