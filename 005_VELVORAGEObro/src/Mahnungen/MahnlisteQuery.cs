using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Mahnungen
{
    /// <summary>
    /// The dunning list: every invoice with an open amount whose deadline has passed (the deadline
    /// of its last reminder, else of the invoice) and that has not yet had the last level (9).
    /// Each row proposes the next level: reminders are processes of type 6 to 9 with the invoice
    /// number as correspondence number, as the receivables list (ForderungslisteQuery) reads them.
    /// </summary>
    public class MahnlisteQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string TableSelect => null;

        public string Select => @"
DECLARE @Stichtag date = CAST(GETDATE() AS date);

select gbvorgang.ID,
	cast(0 as bit) Mahnen,
	isnull(mahnvorgang.mahnstufe, 5) + 1 #Vorgangsart,
	isnull(mahnvorgang.mahnstufe, 5) - 4 _MindestStufe,
	gbauftrag.ID #Auftrag,
	gbrechnung.Nummer _Rechnung,
	gbrechnung.ID #Rechnung,
	gbrechnung.öffentlich_rechtlich,
	gbvorgang.Datum,
	isnull(mahnvorgang.frist, gbvorgang.Frist) Frist,
	gbvorgang.#Adresse,
	convert(money, buchung.Summe) _betrag,
	convert(money, buchung.Rechnungsbetrag) _urbetrag,
	convert(money, buchung.Summe - buchung.gezahlt) Rest,
	convert(int, 100 * (buchung.Summe - buchung.gezahlt) / buchung.Summe) Prozent,
	gbvorgang.Bemerkung,
	gbauftrag.#Mitarbeiter#Verantwortlich
from gbrechnung
join gbvorgang on gbrechnung.#vorgang = gbvorgang.id
join gbauftrag on gbauftrag.id = gbrechnung.#auftrag
join (
	select #rechnung,
		sum(case when #Buchungsart<>-1 AND #Buchungsart in (1,2,3,101,102,103) then betrag else 0 end) Rechnungsbetrag,
		sum(case when #Buchungsart<>-1 then betrag else 0 end) Summe,
		sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt
	from gbbuchung
	where cast(gbbuchung.datum as date) <= @Stichtag
	group by #rechnung
) buchung on gbrechnung.id = buchung.#rechnung
left join (
	select #auftrag, korrespondenznr, max(#vorgangsart) as mahnstufe, max(frist) as frist
	from gbvorgang
	where #vorgangsart between 6 and 9
	group by #auftrag, korrespondenznr
) mahnvorgang on mahnvorgang.#auftrag = gbvorgang.#auftrag and mahnvorgang.korrespondenznr = gbrechnung.nummer
where gbvorgang.#vorgangsart <> 5
	and (gbvorgang.ende is null or gbvorgang.ende >= @Stichtag)
	and buchung.Summe > 0
	and buchung.Summe - buchung.gezahlt > 0
	and isnull(mahnvorgang.mahnstufe, 5) < 9
	and isnull(mahnvorgang.frist, gbvorgang.Frist) < @Stichtag
order by abs(gbrechnung.nummer);";
    }
}
