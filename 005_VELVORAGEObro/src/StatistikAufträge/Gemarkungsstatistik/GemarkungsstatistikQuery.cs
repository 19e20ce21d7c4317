using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.StatistikAufträge.Gemarkungsstatistik
{
    /// <summary>
    /// The number of orders per land register district and kind of order, for one district or,
    /// with GemarkungId -1, for all.
    /// </summary>
    public class GemarkungsstatistikQuery : ISelectQuery
    {
        public int GemarkungId { get; set; } = -1;

        public IEnumerable<object> Parameters => new object[] { GemarkungId, GemarkungId };

        public string Select => @"
SELECT GBAuftragGemarkung.#Gemarkung,
	GBAuftrag.#Auftragsart,
	COUNT(DISTINCT GBAuftrag.ID) Anzahl
FROM GBAuftragGemarkung
JOIN GBAuftrag ON GBAuftrag.ID = GBAuftragGemarkung.#Auftrag
WHERE (? = -1 OR GBAuftragGemarkung.#Gemarkung = ?)
GROUP BY GBAuftragGemarkung.#Gemarkung, GBAuftrag.#Auftragsart";

        public string TableSelect => null;
    }
}
