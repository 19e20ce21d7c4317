/*
 * Builds the SQL that loads one incoming invoice together with its Vorgang data. The left join
 * lets an invoice without a Vorgang still load. Id starts at -1, and a null Id also becomes -1 in
 * the text.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Domain;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
	internal class EingangsrechnungQuery : ISelectQuery, IIdSupporting
	{
		public object Id { get; set; } = -1;

		/// <summary>
		/// The Id is written into the SQL text itself, which is why no parameters are supplied.
		/// </summary>
		public IEnumerable<object> Parameters => null;

		public string Select
		{
			get
			{
				// #Firma is the highest Firma among the invoice's bookings, and #Konto#Gegenkonto
				// is an always-null int column.
				return
					$@"
SELECT GBEingangsrechnung.ID, GBEingangsrechnung.#Adresse, GBEingangsrechnung.#Auftrag, GBEingangsrechnung.#Vorgang, GBEingangsrechnung.geprüft_am, GBEingangsrechnung.Datum,
	GBEingangsrechnung.#Benutzer#Prüfer, GBEingangsrechnung.Skonto, GBEingangsrechnung.bezahlt_am,
	GBEingangsrechnung.#Kostenstelle, GBEingangsrechnung.Lastschrift, GBEingangsrechnung.angewiesen_am,	GBEingangsrechnung.Rechnungsnr, GBEingangsrechnung.Belegnr,
	GBEingangsrechnung.fällig_am, GBVorgang.#Dokument, GBVorgang.Bemerkung,
	(SELECT Max(GBBuchung.#Firma) FROM GBBuchung WHERE #eingangsrechnung={Id ?? -1}) #Firma, 
	CAST(NULL AS int) #Konto#Gegenkonto
FROM GBEingangsrechnung
left join GBVorgang ON GBVorgang.ID=GBEingangsrechnung.#Vorgang
WHERE GBEingangsrechnung.ID={Id ?? -1}
";
			}
		}
		public string TableSelect
		{
			get
			{
				return
					$@"
SELECT *
FROM GBEingangsrechnung
";
			}
		}
	}
}
