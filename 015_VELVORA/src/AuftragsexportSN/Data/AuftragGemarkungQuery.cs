/*
 * Builds the SQL that lists the parcel rows of one order, with the district name, the land
 * registry address and a flag for new parcels. AuftragId is written straight into the text as an
 * integer. The three name properties are written in as quoted literals after Escape. Parameters is
 * null, so every value must already be set when Select is read, because the text is rebuilt on
 * each read.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSN.Data
{
	public class AuftragGemarkungQuery : ISelectQuery
	{
		public int AuftragId { get; set; }

		public string FlurstuecksinfoKurznameForNeuesFlurstueck { get; set; }

		public string FlurstuecksinfoNameBeauftragtesFlurstueck { get; set; }

		public string AdresstypNameKatasteramt { get; set; }

		public IEnumerable<object> Parameters => null;

		/// <summary>
		/// DISTINCT removes rows that the address join repeats. auswahl is always a false bit
		/// column, and callers can make it editable. The district Name is "Name (Schlüssel)" when a
		/// key exists; otherwise the ISNULL gives the bare name. The LEFT JOIN wraps an INNER JOIN,
		/// so an address link counts only if its type has the land registry short name, and the
		/// parcel row survives without it. The WHERE keeps rows that are new, commissioned or
		/// linked to a land registry. Rows with Neu = 1 sort first.
		/// </summary>
		public string Select => $@"
SELECT distinct
    CAST(0 AS bit) AS auswahl,
    GBAuftragGemarkung.ID,
    GBAuftragGemarkung.[#Auftrag],
    GBAuftragGemarkung.[#Gemarkung],
    GBAuftragGemarkung.Flur,
    GBAuftragGemarkung.Flurstück,
    GBAuftragGemarkung.[#Adresse],
    GBLinkGemarkungAdresse.#Adresse #Adresse#Katasteramt,
    GBAuftragGemarkung.[#Flurstücksinfo],
		GBFlurstücksinfo.Kurzname AS FlurstuecksinfoKurzname,
    GBGemarkung.Name + ISNULL(' (' + GBGemarkung.Schlüssel + ')', '') AS Name,
    GBGemarkung.Schlüssel AS [Gemarkungsschlüssel],
    katAdresstyp.Kurzname AS KatasteramtKurzname,
		CASE WHEN GBFlurstücksinfo.Kurzname = '{Escape(FlurstuecksinfoKurznameForNeuesFlurstueck)}' THEN 1 ELSE 0 END Neu

FROM dbo.GBAuftragGemarkung

INNER JOIN dbo.GBGemarkung 
  ON GBGemarkung.ID = GBAuftragGemarkung.[#Gemarkung]

/* Nur die Verknüpfung zum Katasteramt, nicht zu Land, Kreis, Bezirk usw. */
LEFT JOIN dbo.GBLinkGemarkungAdresse 
  INNER JOIN dbo.GBAdresstyp katAdresstyp
	ON katAdresstyp.ID = GBLinkGemarkungAdresse.[#Adresstyp] AND katAdresstyp.Kurzname = '{Escape(AdresstypNameKatasteramt)}'
  ON GBLinkGemarkungAdresse.[#Gemarkung] = GBAuftragGemarkung.[#Gemarkung] 

/* Nur Neue Flurstücke kennzeichnen */
LEFT JOIN dbo.GBFlurstücksinfo 
	ON GBFlurstücksinfo.ID = GBAuftragGemarkung.[#Flurstücksinfo]

WHERE
   GBAuftragGemarkung.#Auftrag={AuftragId}
		AND (
			GBFlurstücksinfo.Kurzname = '{Escape(FlurstuecksinfoKurznameForNeuesFlurstueck)}'
			OR GBFlurstücksinfo.Kurzname = '{Escape(FlurstuecksinfoNameBeauftragtesFlurstueck)}'
			OR katAdresstyp.Kurzname = '{Escape(AdresstypNameKatasteramt)}'
		)

/* Neue Flurstücke sollen oben stehen */
ORDER BY (CASE WHEN GBFlurstücksinfo.Kurzname = '{Escape(FlurstuecksinfoKurznameForNeuesFlurstueck)}' THEN 1 ELSE 0 END) DESC
";

		/// <summary>
		/// The property has a getter only and no initializer, so it is always null.
		/// </summary>
		public string TableSelect { get; }

		/// <summary>
		/// Doubles each single quote so the value stays inside its SQL literal; for example, a'b
		/// becomes a''b. Null stays null and interpolates as an empty string, giving ''.
		/// </summary>
		private static string Escape(string value)
		{
			return value?.Replace("'", "''");
		}
	}
}
