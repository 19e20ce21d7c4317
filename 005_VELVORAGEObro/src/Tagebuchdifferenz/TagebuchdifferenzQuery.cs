using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Tagebuchdifferenz
{
    /// <summary>
    /// The days from DatumVon to DatumBis on which an employee's diary hours (Personalstunden)
    /// differ from the hours booked on orders (Auftragsstunden).
    /// </summary>
    public class TagebuchdifferenzQuery : ISelectQuery
    {
        public DateTime DatumVon { get; set; } = DateTime.Today.AddDays(1 - DateTime.Today.Day);

        public DateTime DatumBis { get; set; } = DateTime.Today;

        /// <summary>
        /// The first day and the day after the last; the range is half-open.
        /// </summary>
        public IEnumerable<object> Parameters => new object[] { DatumVon.Date, DatumBis.Date.AddDays(1) };

        public string Select => @"
SELECT #Mitarbeiter,
	CAST(Datum AS date) Datum,
	SUM(ISNULL(_Ist#Dauer, 0)) " + nameof(TagebuchdifferenzDto.Personalstunden) + @",
	SUM(CASE WHEN #Auftrag IS NULL THEN 0 ELSE ISNULL(Soll#Dauer, 0) END) " + nameof(TagebuchdifferenzDto.Auftragsstunden) + @"
FROM GBTagezeile
WHERE Datum >= ? AND Datum < ?
GROUP BY #Mitarbeiter, CAST(Datum AS date)
HAVING SUM(ISNULL(_Ist#Dauer, 0)) <> SUM(CASE WHEN #Auftrag IS NULL THEN 0 ELSE ISNULL(Soll#Dauer, 0) END)
ORDER BY #Mitarbeiter, CAST(Datum AS date)";

        public string TableSelect => null;
    }
}
