using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DokumentAuswahl.DAL
{
    /// <summary>
    /// Lists the documents of the processes of an order, one row per process; Filter keeps only the
    /// documents whose type (file extension, e.g. ".pdf") it names.
    /// </summary>
    public class DokumentAuswahlQuery : IDokumentAuswahlQuery
    {
        public int? AuftragId { get; set; }

        public string[] Filter { get; set; }

        /// <summary>
        /// Built anew on every read of Select, in the order of the placeholders.
        /// </summary>
        public IEnumerable<object> Parameters { get; private set; }

        public string TableSelect { get; }

        public string Select => GetSelect();

        private string GetSelect()
        {
            var parameters = new List<object>();
            var where = new List<string>();
            if (AuftragId.HasValue)
            {
                where.Add("GBVorgang.#Auftrag = ?");
                parameters.Add(AuftragId.Value);
            }
            if (Filter != null && Filter.Length > 0)
            {
                where.Add("GBDokument.Dokumenttyp IN (" + string.Join(",", Filter.Select(_ => "?")) + ")");
                parameters.AddRange(Filter);
            }
            Parameters = parameters;

            return @"
select
	cast(0 as bit) as auswahl,
	GBVorgang.#Vorgangsart,
	GBVorgang.ID,
	GBVorgang.#Dokument,
	GBVorgang.Datum,
	GBVorgang.Bemerkung,
	GBVorgang.#Auftrag,
	GBVorgang.#Adresse,
	ISNULL(GBDokument.Name,'') + ISNULL(GBDokument.Dokumenttyp,'') as Name
from GBVorgang
inner join GBDokument on GBDokument.ID = GBVorgang.#Dokument"
                + (where.Count > 0 ? @"
where " + string.Join(" and ", where) : string.Empty) + @"
order by GBVorgang.Datum desc";
        }
    }
}
