/*
 * Selects the parcels of the order in AuftragId whose info short name equals one of the two
 * Flurstuecksinfo properties, or that are linked to an address of the type named by
 * AdresstypNameKatasteramt. A Neu flag is 1 for the FlurstuecksinfoKurznameForNeuesFlurstueck
 * match and sorts those rows first. All values go into the SQL text as literals, with strings
 * passed through Escape.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
    public class AuftragGemarkungQuery : ISelectQuery
    {
        public int AuftragId { get; set; }

        /// <summary>
        /// Must equal GBFlurstücksinfo.Kurzname exactly; it drives both the Neu flag and the sort
        /// order as well as the filter.
        /// </summary>
        public string FlurstuecksinfoKurznameForNeuesFlurstueck { get; set; }

        public string FlurstuecksinfoNameBeauftragtesFlurstueck { get; set; }

        /// <summary>
        /// Compared with GBAdresstyp.Kurzname in both cadastral joins and in the WHERE clause.
        /// </summary>
        public string AdresstypNameKatasteramt { get; set; }

        public IEnumerable<object> Parameters { get; }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL literal, for example a'b
        /// becomes a''b; null stays null, which interpolation writes as nothing between the quotes.
        /// </summary>
        private static string Escape(string value) => value?.Replace("'", "''");

        /// <summary>
        /// The cadastral-office type filter sits in the LEFT JOINs' ON clauses, so parcels without
        /// such a link still produce rows with a NULL KatasteramtKurzname. Only the WHERE clause
        /// filters those rows out.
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

/* Nur die Verknüpfung zum Katasteramt */
LEFT JOIN dbo.GBLinkGemarkungAdresse 
  ON GBLinkGemarkungAdresse.[#Gemarkung] = GBAuftragGemarkung.[#Gemarkung] 
  AND GBLinkGemarkungAdresse.[#Adresstyp] IN (SELECT ID FROM dbo.GBAdresstyp WHERE Kurzname = '{Escape(AdresstypNameKatasteramt)}')
LEFT JOIN dbo.GBAdresstyp katAdresstyp
	ON katAdresstyp.ID = GBLinkGemarkungAdresse.[#Adresstyp] AND katAdresstyp.Kurzname = '{Escape(AdresstypNameKatasteramt)}'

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

        public string TableSelect { get; }
    }
}
