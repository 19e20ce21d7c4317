/*
 * Builds one SQL Server query string for a per-job post-calculation overview. GetSelectStatement
 * wraps GetBaseSelect, which wraps GetDatumBereich, so the properties must be set before the call
 * because they are read while the text is built. The base query merges hours and cost from day
 * rows, extra costs and revenue from bookings with union all and sums them per job. The outer
 * query adds derived figures, department, job type, project, the joined address names and a
 * planned amount from the estimates. The injected filter supplies the job condition in the where
 * clause.
 */
using VELVORA.GEObüro.Data.Queries;
using System;

namespace VELVORA.GEObüro.Data.Models
{
    public class NachkalkulationsÜbersicht
    {
        /// <summary>
        /// Only its GetAuftragFilterExpression result is used, placed as the whole where clause of
        /// the base query over the column x.#auftrag.
        /// </summary>
        private readonly IAuftragFilter auftragsFilter;
        public bool AuftragsartAsKurzname { get; set; }
        /// <summary>
        /// A null value leaves that side of the range open, and only the date part reaches the SQL;
        /// see GetDatumBereich.
        /// </summary>
        public DateTime? DatumVon { get; set; }
        public DateTime? DatumBis { get; set; }
        /// <summary>
        /// When true, a job is kept only if it has at least one GBVorgang row with #Vorgangsart 1,
        /// and the date range is checked against the earliest such date.
        /// </summary>
        public bool AuftragAngelegt { get; set; }
        /// <summary>
        /// When true, the date range filters the booking, day-row and extra-cost dates; when it and
        /// AuftragAngelegt are both false, DatumVon and DatumBis have no effect.
        /// </summary>
        public bool TagebücherNekoVorhanden { get; set; }

        public NachkalkulationsÜbersicht(IAuftragFilter auftragsFilter)
        {
            this.auftragsFilter = auftragsFilter;
        }

        /// <summary>
        /// The column name is inserted directly, so only the two fixed values chosen below may
        /// reach the SQL.
        /// </summary>
        public string GetSelectStatement()
        {
            // Choosing "Kurzname" shows the short name of the job type instead of the full name.
            var auftragsartSpalte = AuftragsartAsKurzname ? "Kurzname" : "Name";
            // Gewinnspanne is profit as a percentage of revenue, forced to 0 when Erlös is 0; e.g.
            // Erlös 1000 and Gewinn 250 give 25. Erlös_je_Std subtracts Nebenkosten, Auslagen and
            // Fremdleistungen from revenue and divides by all hours, and is null when the hours
            // add up to zero. Planbetrag takes Festpreis when set, otherwise Schätzwert plus
            // Nebenkosten; e.g. no fixed price, 800 and 50 give 850. The two address columns are
            // comma-joined through FOR XML PATH, and STUFF cuts the first character. An address
            // with no company and no names yields null, so it adds nothing.
            return $@"
select isnull(GBAbteilung.Name,'keine Abteilung') as Abteilung
, GBauftragsart.{auftragsartSpalte} as Auftragsart
, GBAuftrag.Nummer as Auftrag
, GBProjekt.Name as Projekt
,(ISNULL(STUFF(( SELECT ', ' + case when Firma is not null then Firma else isnull(Vorname+' ','') + isnull(Nachname,case when Vorname is null then null else '' end) end
FROM GBAdresse 
INNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id 
WHERE #Adresstyp=4 AND #auftrag = GBAuftrag.ID
	FOR
	XML PATH('')
	), 1, 1, ''),'')) AS Kostenträger
,
(ISNULL(STUFF(( SELECT ', ' + case when Firma is not null then Firma else isnull(Vorname+' ','') + isnull(Nachname,case when Vorname is null then null else '' end) end
FROM GBAdresse 
INNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id 
WHERE #Adresstyp=1 AND #auftrag = GBAuftrag.ID
	FOR
	XML PATH('')
	), 1, 1, ''),'')) AS Auftraggeber
, a.*
, cast (case when Erlös = 0 then 0 else Gewinn / Erlös * 100 end as real) as Gewinnspanne
, cast(Gewinn as float) as Gewinnanteil 
, isnull(schätzung.Festpreis, isnull(schätzung.Schätzwert,0)+isnull(schätzung.Nebenkosten, 0)) Planbetrag

from 
(
select t.#Auftragsart, t.#Auftrag, t.Abschnittname, t.#Projekt, t.Objekt, t.Lage, StundenAussen, BetragAussen, StundenInnen,BetragInnen,Nebenkosten, Auslagen, Fremdleistungen
, BetragAussen+BetragInnen+Nebenkosten+Auslagen+Fremdleistungen as Aufwand
, Erlös
, Erlös-BetragAussen-BetragInnen-Nebenkosten-Auslagen-Fremdleistungen as Gewinn
, (case when (StundenInnen + StundenAussen)=0 then 
	null 
else 
	cast((Erlös-Nebenkosten-Auslagen-Fremdleistungen)/(StundenInnen + StundenAussen) as money) 
end) Erlös_je_Std 
, t.ID
from ({GetBaseSelect()}) t) a 
left join GBAuftrag on GBauftrag.ID = a.#Auftrag 
left join (
			select GBAuftrag.ID #Auftrag, 
				sum(isnull(s.Stundensatz,ISNULL(CASE WHEN s.AUSSEN=1 THEN StundensatzAussen ELSE StundensatzInnen END,0)) * Dauer) as Schätzwert,
				Min(isnull(GBAuftrag.Nebenkosten,0)) Nebenkosten, 
				Min(GBAuftrag.Festpreis) Festpreis
			from GBAuftrag 
			left join GBSchätzung s on GBAuftrag.ID=s.#Auftrag
			left join GBMitarbeitergruppeStundensatz 
				on GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=s.#Mitarbeitergruppe 
				and GBAuftrag.#Stundensatz=GBMitarbeitergruppeStundensatz.#Stundensatz
			group by GBAuftrag.ID
) schätzung on a.ID=schätzung.#Auftrag 
left join GBAuftragsart on GBAuftragsart.ID = a.#Auftragsart 
left join GBAbteilung on GBAuftragsart.#Abteilung = GBAbteilung.ID 
left join GBProjekt on GBProjekt.ID = GBAuftrag.#Projekt ";
        }

        /// <summary>
        /// The end date gets one day added and is compared with "&lt;", so the whole end day is
        /// included, e.g. DatumBis 2024-03-05 becomes Datum&lt;'20240306'.
        /// </summary>
        private string GetDatumBereich()
        {
            // Starts empty so that, with neither date set, nothing is appended to the queries.
            string datumBereich = "";
            if (DatumVon.HasValue)
            {
                // Each part begins with "and" because it is appended after an existing where
                // condition.
                datumBereich = $"and Datum>='{DatumVon.Value:yyyyMMdd}' ";
            }
            if (DatumBis.HasValue)
            {
                datumBereich += $"and Datum<'{DatumBis.Value.AddDays(1):yyyyMMdd}' ";
            }
            return datumBereich;
        }

        /// <summary>
        /// Builds four sub-queries with the same column list and order; they are combined with
        /// "union all", so a column added to one must be added to all four in the same position.
        /// </summary>
        private string GetBaseSelect()
        {
            // Built once and used twice: as the row date filter and, rewritten to v.Datum, in the
            // job-created join.
            var datumBereich = GetDatumBereich();

            // A section job (Abschnitt set) is counted under its main job, so costs roll up to the
            // main job.
            var sqlZusatzkosten = @"
select CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END #Auftrag
, GBAuftrag.Abschnittname
, GBAuftrag.Objekt
, GBAuftrag.Lage
, Datum
, GBProjekt.Name
, 0 as StundenAussen
, 0 as BetragAussen
, 0 as StundenInnen
, 0 as BetragInnen
, sum(case when #Abrechnungsart in (2,3,4) then GBNebenkosten.Betrag else 0 end) as Nebenkosten
, sum(case when #Abrechnungsart in (0,1) then GBNebenkosten.Betrag else 0 end) as Auslagen
, sum(case when #Abrechnungsart=5 then GBNebenkosten.Betrag else 0 end) as Fremdleistungen
, 0 as Erlös 
, GBAuftrag.ID 
from GBNebenkosten 
join gbauftrag on GBNebenkosten.#Auftrag=GBAuftrag.ID
left join GBProjekt on GBProjekt.ID = GBAuftrag.#Projekt
group by CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END, GBAuftrag.Abschnittname, GBProjekt.Name, GBAuftrag.Objekt, GBAuftrag.Lage, Datum,GBAuftrag.ID";

            // Groups by day as well as job so that the date filter can act on single days before
            // the outer sum. The aussen=1 condition keeps only outside activity types.
            var sqlStundenAussen = $@"
select  CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END #Auftrag
, GBAuftrag.Abschnittname
, GBAuftrag.Objekt
, GBAuftrag.Lage
, GBTagezeile.Datum
, GBProjekt.Name
, sum(GBTagezeile._Ist#Dauer) as StundenAussen
, cast (sum(GBTagezeile._Kosten) as money) as BetragAussen
, 0 as StundenInnen
, 0 as BetragInnen
, 0 as Nebenkosten
, 0 as Auslagen
, 0 as Fremdleistungen
, 0 as Erlös
, GBAuftrag.ID 
from GBTagezeile 
join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart=GBTätigkeitsart.ID AND {GBTagezeile.FilterForNoInfo("GBTätigkeitsart")}
join gbauftrag on GBTagezeile.#Auftrag=GBAuftrag.ID
left join GBProjekt on GBProjekt.ID=GBAuftrag.#Projekt 
where GBTätigkeitsart.aussen=1  
group by CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END, GBAuftrag.Abschnittname, GBProjekt.Name, GBAuftrag.Objekt, GBAuftrag.Lage, GBTagezeile.Datum, GBAuftrag.ID";

            // Same shape as the outside query, but aussen=0, and the hours and cost land in the
            // inside columns.
            var sqlStundenInnen = $@"
select CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END #Auftrag
, GBAuftrag.Abschnittname
, GBAuftrag.Objekt
, GBAuftrag.Lage
, GBTagezeile.Datum
, GBProjekt.Name
, 0 as StundenAussen
, 0 as BetragAussen
, sum(GBTagezeile._Ist#Dauer) as StundenInnen
, cast (sum(GBTagezeile._Kosten) as money) as BetragInnen
, 0 as Nebenkosten
, 0 as Auslagen
, 0 as Fremdleistungen
, 0 as Erlös 
, GBAuftrag.ID 
from GBTagezeile 
join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart=GBTätigkeitsart.ID AND {GBTagezeile.FilterForNoInfo("GBTätigkeitsart")}
join gbauftrag on GBTagezeile.#Auftrag=GBAuftrag.ID
left join GBProjekt on GBProjekt.ID = GBAuftrag.#Projekt 
where GBTätigkeitsart.aussen=0  
group by CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END, GBAuftrag.Abschnittname, GBProjekt.Name, GBAuftrag.Objekt, GBAuftrag.Lage, GBTagezeile.Datum, GBAuftrag.ID ";

            // Counts only bookings whose #Buchungsart ends in 1 or 2 modulo 100; e.g. 101 and 2
            // qualify, 103 does not. The inner join to GBVorgang also drops invoices that have no
            // matching process row.
            var sqlErlös = @"
select CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END #Auftrag
, GBAuftrag.Abschnittname
, GBAuftrag.Objekt
, GBAuftrag.Lage
, GBBuchung.Datum
, GBProjekt.Name
, 0 as StundenAussen
, 0 as BetragAussen
, 0 as StundenInnen
, 0 as BetragInnen
, 0 as Nebenkosten
, 0 as Auslagen
, 0 as Fremdleistungen
, sum(GBBuchung.Betrag) as Erlös 
, GBAuftrag.ID 
from GBRechnung 
join GBBuchung on GBBuchung.#Rechnung=GBRechnung.ID 
join GBVorgang on GBRechnung.#Vorgang=GBVorgang.ID 
join gbauftrag on GBRechnung.#Auftrag=GBAuftrag.ID
left join GBProjekt on GBProjekt.ID=GBAuftrag.#Projekt 
where #Buchungsart%100=1 or #Buchungsart%100=2
group by CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END, GBAuftrag.Abschnittname, GBProjekt.Name, GBAuftrag.Objekt, GBAuftrag.Lage, GBBuchung.Datum, GBAuftrag.ID ";

            // Drops rows where every amount is zero before they are summed.
            var where = @" where (
			StundenAussen != 0 OR
			BetragAussen != 0 OR
			StundenInnen != 0 OR
			BetragInnen != 0 OR
			Nebenkosten != 0 OR
			Auslagen != 0 OR
			Fremdleistungen != 0 OR
			Erlös != 0) ";

            // The date range is applied to the bookings only when that option is set; otherwise it
            // is used only through the job-created join below.
            var datumFilter = TagebücherNekoVorhanden ? datumBereich : string.Empty;

            // The revenue branch uses Erlös<>0 instead of the shared all-zero check, since its
            // other amounts are always 0. The having clause then removes jobs whose totals cancel
            // out, e.g. a booking of +100 and one of -100. Only the cost branch sorts
            // #Abrechnungsart: 2 to 4 go to Nebenkosten, 0 and 1 to Auslagen, 5 to
            // Fremdleistungen, and any other value is counted in none of them.
            return $@"
select x.#Auftrag, x.Abschnittname, auftrag.#Projekt, x.Objekt, x.Lage, auftrag.#Auftragsart
, sum(StundenAussen) as StundenAussen
, sum(BetragAussen) as BetragAussen
, sum(StundenInnen) as StundenInnen
, sum(BetragInnen) as BetragInnen 
, sum(x.Nebenkosten) as Nebenkosten
, sum(x.Auslagen) as Auslagen
, sum(x.Fremdleistungen) as Fremdleistungen
,sum(Erlös) as Erlös 
, x.ID 
from 
(
	select * 
	from ({sqlErlös}) as t1 
	where Erlös<>0 {datumFilter}

	union all 

	select * 
	from ({sqlStundenAussen}) as t2 {where} {datumFilter}

	union all 

	select * 
	from ({sqlStundenInnen}) as t3 {where} {datumFilter}

	union all 

	select * 
	from ({sqlZusatzkosten}) as t4 {where} {datumFilter}

) x 
join gbauftrag as auftrag on auftrag.id = x.#Auftrag 
{(AuftragAngelegt ? $@"join (select min(Datum) Datum, #Auftrag, #Vorgangsart from GBVorgang group by #Auftrag, #Vorgangsart) v on x.#Auftrag=v.#Auftrag and #Vorgangsart=1 {datumBereich.Replace("Datum", "v.Datum")}" : "")}
where {auftragsFilter.GetAuftragFilterExpression("x.#auftrag", true, false)}
group by x.#Auftrag, x.Abschnittname, auftrag.#Projekt, x.Objekt, x.Lage, auftrag.#Auftragsart, x.ID
having sum(StundenAussen)!=0 or sum(StundenInnen)!=0 or sum(BetragAussen)!=0 or sum(BetragInnen)!=0 or sum(x.Nebenkosten) != 0 or sum(x.Auslagen) != 0 or sum(x.Fremdleistungen) != 0 or sum(Erlös) != 0";
        }
    }
}
