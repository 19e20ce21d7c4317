/*
 * Supplies the SQL that the overtime repository uses to load one row per employee, optionally
 * limited to the selected company.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL
{
    public class ÜberstundenQuery : ISelectQuery
    {
        private readonly IFirmaSelection firma;

        public ÜberstundenQuery(IFirmaSelection firma)
        {
            this.firma = firma;
        }

        /// <summary>
        /// When AusgewertetBis is null, _AusgewertetBis falls back to the day before
        /// Firmeneintritt. ausbezahlen proposes the whole balance only when it is positive and
        /// Überstunden_ausbezahlen is 1, and is 0 otherwise. Rows with gesperrt or Firmenaustritt
        /// set stay listed until 31 days after that date in Central European time. The company
        /// filter is added only when FirmaId has a value other than -1.
        /// </summary>
        public string Select => @$"
select ID, ID as #Mitarbeiter, PersonalNr, case when AusgewertetBis is null then dateadd(d,-1,Firmeneintritt) else AusgewertetBis end as _AusgewertetBis, 
	cast (0 AS float) as 'Saldo nachher', 
	isnull(Überstundensaldo,0) as Überstunden, 
	case when Überstundensaldo > 0 and Überstunden_ausbezahlen=1 then Überstundensaldo else 0 end ausbezahlen 
from GBMitarbeiter 
where (gesperrt is null or dateadd(d,31,gesperrt) > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) and (Firmenaustritt is null or dateadd(d,31,Firmenaustritt) > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) {(firma.FirmaId.HasValue && firma.FirmaId != -1 ? $" AND #firma = {firma.FirmaId.Value}" : "")}
order by Name";

        public string TableSelect => "SELECT ID, Überstundensaldo as Überstunden FROM GBMitarbeiter";

        public IEnumerable<object> Parameters => null;
    }
}
