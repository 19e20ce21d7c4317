using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.VorgangAdressliste
{
    /// <summary>
    /// The addresses of the process steps of one kind in one order, each with the dates of its
    /// step.
    /// </summary>
    public class VorgangAdresslisteQuery : ISelectQuery
    {
        public int AuftragId { get; set; }

        public int VorgangsartId { get; set; }

        public IEnumerable<object> Parameters => new object[] { AuftragId, VorgangsartId };

        public string Select => @"
SELECT GBVorgang.ID,
	GBVorgang.#Adresse,
	GBVorgang.Datum,
	GBVorgang.Frist,
	GBVorgang.Ende,
	GBVorgang.Bemerkung
FROM GBVorgang
WHERE GBVorgang.#Auftrag = ? AND GBVorgang.#Vorgangsart = ? AND GBVorgang.#Adresse IS NOT NULL
ORDER BY GBVorgang.Datum";

        public string TableSelect => null;
    }
}
