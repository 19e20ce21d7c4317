/*
 * Builds the SQL that lists billable articles (GBArtikelstamm) with their module. Hidden modules
 * and hidden revenue accounts are excluded. The query keeps articles of standard modules, plus
 * other articles that have a revenue account and an icon or colour. Only modules whose class names
 * appear in the licensed list are returned. The constructor fills three string.Format slots: the
 * module filter {0}, an optional clause that admits LV modules {1}, and the licensed class-name
 * list {2}. The query has no parameters, and all values are spliced into the text.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    internal class LeistungsQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters { get { return null; } }

        public string Select { get; private set; }

        public string TableSelect { get { return null; } }

        /// <summary>
        /// This is used as a string.Format template, so any literal brace added to the SQL must be
        /// doubled. Verzeichnis groups rows into three labels according to the module class-name
        /// suffix.
        /// </summary>
        private string select = @"
SELECT GBArtikelstamm.ID,#Rechnungsmodul, GBArtikelstamm.Guid,
	CASE 
		WHEN GBRechnungsmodul._Klassenname like '%LVAbrechnungsmodul' THEN '" + ml.ml_string(5634, "Leistungsverzeichnisse") + @"' 
		WHEN GBRechnungsmodul._Klassenname like '%StandardAbrechnungsmodul' THEN '" + ml.ml_string(1930, "Sonstiges") + @"' 
		ELSE '" + ml.ml_string(5635, "Rechnungsmodule") + @"' END AS Verzeichnis
, CASE WHEN GBRechnungsmodul._Klassenname like '%LVAbrechnungsmodul' OR GBRechnungsmodul._Klassenname like '%StandardAbrechnungsmodul'
		THEN NULL
		ELSE GBRechnungsmodul.Kurzname END 'ModulKurzname'
, GBRechnungsmodul.Name 
, GBRechnungsmodul.KurzName
, COALESCE(GBRechnungsmodul.Kurzname + ' ','') + GBRechnungsmodul.Name AS DisplayName
FROM GBArtikelstamm
join GBRechnungsmodul ON GBRechnungsmodul.ID=#Rechnungsmodul
left outer join GBErlöskonto ON GBErlöskonto.GUID=GBArtikelstamm.#erlöskonto
where 
ISNULL(GBRechnungsmodul.Ausblenden,0) <> 1
AND ISNULL(GBErlöskonto.Ausblenden,0) <> 1
AND 
( 
	GBArtikelstamm.#Erlöskonto IS NOT NULL 
		AND (GBArtikelstamm.Icon IS NOT NULL OR GBArtikelstamm.Farbe IS NOT NULL) 
		AND GBRechnungsmodul._Klassenname NOT like '%StandardAbrechnungsmodul' 
		{0}
		{1}
	OR GBRechnungsmodul._Klassenname like '%StandardAbrechnungsmodul'
)
AND GBRechnungsmodul._Klassenname in ({2})
order by GBArtikelstamm.Paragraph,GBArtikelstamm.Kurzname,GBArtikelstamm.Name;
";
        public LeistungsQuery(GEObüroEinstellungen.ModulFilter filter)
        {
            // Called first so that the module list exists before the licensed class names are read
            // on the following lines.
            Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies(StandardAbrechnungsmodul.Instance != null, true);
            // The filter text lands in slot {0}, inside the non-standard branch of the WHERE
            // clause.
            var modulFilter = new Data.AbrechnungsmodulFilter().GetFilter(filter, "GBRechnungsmodul");
            string s = Abrechnungsmodul.GetLizensierteKlassennamenSql();
            // This is a substring test on the generated SQL list. The OR clause is added only when
            // an LV module is licensed. Because AND binds tighter than OR, the added clause forms
            // its own alternative, so LV articles skip the revenue account and icon or colour
            // conditions.
            string lv = s.Contains("LVAbrechnungsmodul") ? "OR GBRechnungsmodul._Klassenname like '%LVAbrechnungsmodul'" : string.Empty;
            // s is placed inside IN (...), so it must be a valid SQL value list.
            Select = string.Format(select, modulFilter, lv, s);
        }
    }
}
