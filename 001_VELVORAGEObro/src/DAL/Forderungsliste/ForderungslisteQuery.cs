/*
 * Builds the T-SQL for a receivables list as of a cutoff date, filtered by address, dunning level
 * and a caller-supplied order filter. Select assembles the statement from the property values at
 * the moment it is read, so all properties must be set first and Datum must have a value. Each
 * helper returns an optional SQL fragment: a recursive CTE of sub-addresses, an address condition
 * that may refer to that CTE, an OR-combined dunning condition, or a clause that empties the
 * result. Parameters and TableSelect return null, so every value is written into the SQL text.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using System.Linq;
using MultiLang;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL.Forderungsliste
{
    public class ForderungslisteQuery : ISelectQuery
    {
        public int? AdresseId { get; set; }
        public DateTime? Datum { get; set; }
        public bool AuchUnteradressen { get; set;}
        public bool Ungemahnt { get; set; }
        public bool Mahnstufe1 { get; set; }
        public bool Mahnstufe2 { get; set; }
        public bool Mahnstufe3 { get; set; }
        public bool Mahnstufe4 { get; set; }
        public bool LoadNoData {get; set;}
        /// <summary>
        /// getAuftragFilter is called on each read of Select. Its result follows an "and", so it
        /// must return a complete condition.
        /// </summary>
        public ForderungslisteQuery(Func<string> getAuftragFilter)
        {
            this.getAuftragFilter = getAuftragFilter;
        }

        public IEnumerable<object> Parameters
        {
            get
            {
                return null;
            }
        }

        public string Select
        {
            get
            {
                var unteradressenIds = GetUnteradressenIds();
                const int minRZ = 4;
                var auftragFilter = this.getAuftragFilter();
                ml.ml_string(8726, "Gesamtsumme");
                ml.ml_string(8800, "noch nicht bezahlt");
                ml.ml_string(8801, "Ratenzahlung");

                // The day after Datum serves as an exclusive bound: bookings and dunning entries
                // count only if dated before @Stichtag. A Datum on the 15th gives a Stichtag of
                // the 16th, so the whole 15th is included.
                var stichtag = this.Datum.Value.Date.ToDateTimeWithoutMilliseconds().AddDays(1.0);
                var mahnstufenWhere = GetMahnstufenWhere();
                var adresseWhere = GetAdresseWhere();
                var noDataWhere = GetNoDataWhere();

                // Summe adds every booking except payments (#Buchungsart -1), and gezahlt is the
                // payments negated. [% offen] and Zahlstatus treat a zero sum, or payments above
                // ten times the sum, as paid. Forderungsalter subtracts two from the days since
                // the Vorgang date and buckets the result by 30. For example, 45 days gives
                // (45-2)/30 = 1, which is "<= 60". Mahnstufe is the highest Vorgangsart above 5
                // found among the dunning entries for the same order and invoice number.
                return $@"
DECLARE @Stichtag date = DATEFROMPARTS({stichtag.Year}, {stichtag.Month}, {stichtag.Day});

{unteradressenIds}

select gbvorgang.ID,
	rechart.ID #Vorgangsart,
	GBVorgang.#Dokument,
	left(rechart.name,1) Art,
	gbrechnung.ID #Rechnung,
	gbvorgang.Datum,
	gbvorgang.Frist Frist,
	gbvorgang.#Adresse,
	gbauftrag.id #Auftrag,
	gbauftrag.#Mitarbeiter#Verantwortlich,
	case buchung.summe when 0 then '' else isnull(mahnart.Kurzname, '') end Mahnstufe,
	cast(case buchung.summe when 0 then 0 else case when dateadd(d,1,mahnvorgang.frist)<@Stichtag then 1 else 0 end end as bit) überschritten,
	convert (money, buchung.Rechnungsbetrag) Rechnungsbetrag,
	convert (money, buchung.Summe) Betrag,
	convert (money, buchung.Summe-buchung.gezahlt) offen,
	convert (int, 100*case when buchung.summe=0 or abs(buchung.gezahlt)> 10*abs(buchung.summe) 
				then 
					null 
				else 
					(buchung.summe-buchung.gezahlt)/buchung.Summe end) as [% offen],
	case when buchung.summe=0 or abs(buchung.gezahlt)> 10*abs(buchung.summe) 
				then 
					'bezahlt' 
				else 
					case when convert(int,100*(buchung.summe-buchung.gezahlt)/buchung.Summe) < 100 then 'Ratenzahlung' else 'noch nicht bezahlt' end end as [Zahlstatus],	
	GBVorgang.Bemerkung,
	gbauftrag.#Firma,
	case (datediff(d, gbvorgang.Datum, @Stichtag)-2)/ 30 when 0 then '<= 30' when 1 then '<= 60' else '> 60' end Forderungsalter,
	datediff(d, gbvorgang.Datum, @Stichtag)-2 ForderungsalterTage
from gbrechnung 
join gbvorgang on #vorgang=gbvorgang.id 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
join (

select #rechnung, sum(case when #Buchungsart<>-1 AND #Buchungsart in (1,2,3,101,102,103) then betrag else 0 end) Rechnungsbetrag,
				sum(case when #Buchungsart<>-1 then betrag else 0 end) Summe, 
				sum(case when #Buchungsart%100={minRZ} then betrag else 0 end) mahngeb, 
				sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt 
	from gbbuchung 
	where cast(gbbuchung.datum as date)<@Stichtag group by #rechnung

) buchung on gbrechnung.id=buchung.#rechnung 
left join (

	select #auftrag, korrespondenznr, 
				case when max(#vorgangsart)>5 then max(#vorgangsart) else null end as mahnstufe,
				max(frist) as frist 
	from gbvorgang 
	where #vorgangsart between 2 and 9 and datum<@Stichtag 
	group by #auftrag, korrespondenznr

) mahnvorgang on mahnvorgang.#auftrag=gbvorgang.#auftrag and mahnvorgang.korrespondenznr=gbrechnung.nummer 
left join gbvorgangsart mahnart on mahnvorgang.mahnstufe=mahnart.id 
join gbvorgangsart rechart on gbvorgang.#vorgangsart=rechart.id 
where gbvorgang.#vorgangsart<>5 
and (gbvorgang.ende is null or gbvorgang.ende>=@Stichtag) {adresseWhere} {mahnstufenWhere} 
and {auftragFilter}
{noDataWhere}

order by abs(gbrechnung.nummer);";
            
            }
        }

        private string GetNoDataWhere()
        {
            // AND (0=1) keeps the statement and its result columns but returns no rows.
            if (LoadNoData == false)
                return string.Empty;
            return "AND (0=1)";
        }

        private string GetMahnstufenWhere()
        {
            // When all five levels are chosen, no filter is added. An empty condition from the
            // builder also leaves the list unfiltered.
            if(Ungemahnt && Mahnstufe1 && Mahnstufe2 && Mahnstufe3 && Mahnstufe4)
                return string.Empty;
            var conditionBuilder = new ConditionBuilder();
            // Ungemahnt matches invoices without any dunning level above 5. Levels 1 to 4 map to
            // Vorgangsart IDs 6 to 9, and the selected ones are joined with OR.
            AddMahnstufeBedingung(conditionBuilder, Ungemahnt, null);
            AddMahnstufeBedingung(conditionBuilder, Mahnstufe1, 6);
            AddMahnstufeBedingung(conditionBuilder, Mahnstufe2, 7);
            AddMahnstufeBedingung(conditionBuilder, Mahnstufe3, 8);
            AddMahnstufeBedingung(conditionBuilder, Mahnstufe4, 9);
            var mahnstufenBedingung = conditionBuilder.ToConditionWithOR();
            if(string.IsNullOrEmpty(mahnstufenBedingung))
                return string.Empty;
            return $"and ({mahnstufenBedingung})";
        }

        private void AddMahnstufeBedingung(ConditionBuilder conditionBuilder, bool mahnstufeAktiv, int? mahnstufeId)
        {
            if(!mahnstufeAktiv)
                return;
            var bedingung = GetMahnstufeBedingung(mahnstufeId);
            conditionBuilder.AddBedingung(bedingung);
        }

        private string GetMahnstufeBedingung(int? mahnstufeId)
        {
            if(!mahnstufeId.HasValue)
                return "mahnvorgang.mahnstufe is null";
            return $"mahnvorgang.mahnstufe={mahnstufeId.Value}";
        }

        private string GetAdresseWhere()
        {
            if (!AdresseId.HasValue)
                return string.Empty;

            if (this.AuchUnteradressen == false)
            {
                // Without sub-addresses, only the exact address matches.
                return "and gbvorgang.#adresse=" + this.AdresseId.ToString();
            }
            else
            {

                // This condition refers to the CTE from GetUnteradressenIds, which Select places
                // directly before the query. Both methods check AdresseId and AuchUnteradressen
                // the same way, so the CTE is present whenever this condition is.
                return "and gbvorgang.#adresse in (Select Id FROM unteradressenTable)";
            }
        }

        public string GetUnteradressenIds()
        {
            if (!AdresseId.HasValue || AuchUnteradressen == false)
                return string.Empty;

            // The recursive CTE starts at the address itself and repeatedly adds every address
            // whose parent is already included, covering the whole tree below AdresseId. The
            // leading semicolon ends the DECLARE before the WITH.
            return $@"DECLARE @Id int = {AdresseId.Value}
;WITH unteradressenTable AS 
 (
  SELECT a.Id, a.#Adresse#übergeordnet
  FROM GBAdresse a
  WHERE Id = @Id
  UNION ALL
  SELECT a.Id, a.#Adresse#übergeordnet
  FROM GBAdresse a JOIN unteradressenTable c ON a.#Adresse#übergeordnet = c.id
  )

";
        }

        public string TableSelect
        {
            get { return null; }
        }

        private readonly Func<string> getAuftragFilter;
    }
}
