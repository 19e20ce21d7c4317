using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Laufzeiten
{
    /// <summary>
    /// The turnaround times of the main orders: the days from an order's first process (its
    /// receipt) to its first process of the chosen process type, counted per year of receipt, per
    /// land registry office of the order (the address linked with type 20 to one of its districts,
    /// as in the year-end statistics) or per both. Orders without such a process are left out.
    /// </summary>
    public class LaufzeitenQuery : ISelectQuery
    {
        public int? AuftragsartId { get; set; }
        public int? VorgangsartId { get; set; }
        public Gruppierungsart Gruppierungsart { get; set; }

        public IEnumerable<object> Parameters
        {
            get
            {
                var parameters = new List<object> { VorgangsartId ?? -1 };
                if (AuftragsartId.HasValue)
                {
                    parameters.Add(AuftragsartId.Value);
                }

                return parameters;
            }
        }

        public string Select
        {
            get
            {
                string jahr = Gruppierungsart == Gruppierungsart.Adressen ? "NULL" : "YEAR(eingang.Datum)";
                string adresse = Gruppierungsart == Gruppierungsart.Jahren ? "NULL" : "katasteramt.#Adresse";
                return $@"
SELECT {jahr} AS Jahr, {adresse} AS #Adresse,
	COUNT(*) AS Anzahl,
	AVG(CAST(DATEDIFF(day, eingang.Datum, vorgang.Datum) AS float)) AS Durchschnitt,
	MIN(DATEDIFF(day, eingang.Datum, vorgang.Datum)) AS Minimum,
	MAX(DATEDIFF(day, eingang.Datum, vorgang.Datum)) AS Maximum
FROM GBAuftrag
JOIN (SELECT #Auftrag, MIN(Datum) Datum FROM GBVorgang GROUP BY #Auftrag) eingang ON eingang.#Auftrag = GBAuftrag.ID
JOIN (SELECT #Auftrag, MIN(Datum) Datum FROM GBVorgang WHERE #Vorgangsart = ? GROUP BY #Auftrag) vorgang ON vorgang.#Auftrag = GBAuftrag.ID
LEFT JOIN (
	SELECT GBAuftragGemarkung.#Auftrag, MIN(GBLinkGemarkungAdresse.#Adresse) #Adresse
	FROM GBAuftragGemarkung
	JOIN GBLinkGemarkungAdresse ON GBLinkGemarkungAdresse.#Adresstyp = 20 AND GBLinkGemarkungAdresse.#Gemarkung = GBAuftragGemarkung.#Gemarkung
	GROUP BY GBAuftragGemarkung.#Auftrag) katasteramt ON katasteramt.#Auftrag = GBAuftrag.ID
WHERE GBAuftrag.Abschnitt IS NULL{(AuftragsartId.HasValue ? " AND GBAuftrag.#Auftragsart = ?" : "")}
GROUP BY {jahr}, {adresse}
ORDER BY {jahr}, {adresse}";
            }
        }

        public string TableSelect => null;
    }
}
