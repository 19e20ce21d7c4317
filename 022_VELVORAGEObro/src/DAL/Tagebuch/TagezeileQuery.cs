namespace VELVORA.GEObüro.DAL.Tagebuch
{
    using System;
    using System.Collections.Generic;

    using VELVORA.Core.Contracts.Data;
    using VELVORA.GEObüro.Data.Queries;

    /// <summary>
    /// Selects one worker's time entries for a single calendar day, ordered by _sortierung then ID.
    /// Both MitarbeiterId and Datum must be set before Select is read; a null Datum throws there.
    /// </summary>
    public class TagezeileQuery : ISelectQuery
    {
        public int? MitarbeiterId { get; set; }

        public DateTime? Datum { get; set; }

        public IEnumerable<object> Parameters => null;
        public string Select
        {
            get
            {
                // The day range is half-open: Datum 2024-03-05 gives datum >= 05.03 and datum <
                // 06.03, so entries carrying a time of day still fall inside. Dates are rendered
                // as yyyyMMdd, independent of the culture.
                return $@"
select
	ID,
	Datum,
	abgerechnet,
	_sortierung,
	#Auftrag,
	#Tätigkeitsart,
	#Mitarbeiter,
	#Mitarbeitergruppe#abrechnen_als,
	Bemerkung,
	Start_Uhrzeit,
	Pause,
	case when _Ist#Dauer>0 then Start_Uhrzeit + ((_Ist#Dauer + ISNULL(Pause,0)) / 24.0)
			else null end as Bis,
	_Ist#Dauer,
	Soll#Dauer,
	_km,
	Privat,
	Beifahrer,
	_kosten,
	_master
	, cast( case when Start_Uhrzeit is null then 0 else
					1 end as bit) as Nachtarbeit
	,außerorts
from GBTagezeile
where #Mitarbeiter = {MitarbeiterId}
	and datum>='{Datum.Value.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' and datum<'{Datum.Value.Date.AddDays(1).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}'
ORDER BY _sortierung, ID";
            }
        }

        public string TableSelect => null;
    }

}
