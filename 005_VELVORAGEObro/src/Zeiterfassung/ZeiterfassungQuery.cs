using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Zeiterfassung
{
    /// <summary>
    /// The clock entries (GBStechuhr) of the month of Datum that are not yet evaluated for their
    /// employee (later than GBMitarbeiter.AusgewertetBis), in time order. The date part of Uhrzeit
    /// is shown as Datum beside the time.
    /// </summary>
    public class ZeiterfassungQuery : ISelectQuery
    {
        public DateTime Datum { get; set; } = DateTime.Today;

        private DateTime Monatsanfang => new DateTime(Datum.Year, Datum.Month, 1);

        public IEnumerable<object> Parameters => new object[] { Monatsanfang, Monatsanfang.AddMonths(1) };

        public string Select => @"
SELECT GBStechuhr.ID, #Mitarbeiter, Uhrzeit AS Datum, Uhrzeit, manuell, Status, Info
FROM GBStechuhr
INNER JOIN GBMitarbeiter ON GBMitarbeiter.ID = #Mitarbeiter
WHERE GBStechuhr.Uhrzeit > GBMitarbeiter.AusgewertetBis
	AND GBStechuhr.Uhrzeit >= ? AND GBStechuhr.Uhrzeit < ?
ORDER BY Uhrzeit";

        public string TableSelect => "SELECT * FROM GBStechuhr";
    }
}
