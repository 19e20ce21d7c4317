using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    public class AuftragsbestandQuery : ISelectQuery
    {
        private readonly Func<string, string> getAuftragFilterExpression;

        public DateTime DayAfterStichtag { get; set; }
        public bool ShowEuro { get; set; }

        public AuftragsbestandQuery(Func<string, string> getAuftragFilterExpression)
        {
            this.getAuftragFilterExpression = getAuftragFilterExpression;
        }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        public string TableSelect => null;

        private string GetSelect()
        {
            var gbauftragFilterExpression = getAuftragFilterExpression("gbauftrag.ID");
            var hUFilterExpression = getAuftragFilterExpression("u.ID");

            var stichtag = DayAfterStichtag.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            var sql = $@"
SELECT
	distinct uid ID,
	#Auftragsart,
	#Stundensatz
FROM (
	SELECT
		id hid,
		id uid,
		#Auftragsart,
		#Stundensatz 
	FROM gbauftrag 
	WHERE
		Abschnitt is null
		and (gesperrt_seit is null or gesperrt_seit>='{stichtag}')
		AND {gbauftragFilterExpression}
	
	UNION

	SELECT
		h.id,
		u.id,
		u.#Auftragsart,
		u.#Stundensatz
	FROM gbauftrag h
	JOIN gbauftrag u on h.id=u.#auftrag#hauptauftrag
	WHERE
		u.abschnitt is not null
		and (u.gesperrt_seit is null or u.gesperrt_seit>='{stichtag}')
		AND {hUFilterExpression}
) auftragids

JOIN gbvorgang a on a.#auftrag=hid
	and a.#vorgangsart=1
	and a.datum<'{stichtag}'
LEFT JOIN gbvorgang e on e.#auftrag=hid
	and e.#vorgangsart=10
	and e.datum<'{stichtag}'
WHERE e.id is null";

            var sqlStundensatz = ShowEuro ? " * (CASE WHEN AUSSEN=1 THEN StundensatzAussen ELSE StundensatzInnen END) " : string.Empty;

            var showEuroSql = ShowEuro ? ", AUSSEN,StundensatzAussen,StundensatzInnen" : string.Empty;

            var returnSql = $@"
SELECT
	#Auftragsart,
	#Auftrag,
	GBMitarbeitergruppe.Kurzname Mitarbeitergruppe,
	(case when sum(Dauer)>=0 then sum(Dauer) else 0 end) {sqlStundensatz} positiv,
	(case when sum(Dauer)<0 then sum(Dauer) else 0 end) {sqlStundensatz} negativ

FROM ({sql}) gbauftrag

JOIN (
	SELECT
		#auftrag,
		#mitarbeitergruppe,
		Dauer,
		s.aussen
	FROM GBSchätzung s
	
	UNION ALL
	
	SELECT
		#auftrag,
		#mitarbeitergruppe,
		sum(-_ist#dauer) Dauer,
		gbtätigkeitsart.aussen
	FROM gbtagezeile
	JOIN gbtätigkeitsart ON gbtätigkeitsart.ID=gbtagezeile.#Tätigkeitsart
	JOIN gbmitarbeiter on gbmitarbeiter.id=#mitarbeiter 
	WHERE #auftrag is not null
		and Datum<'{stichtag}'
	GROUP BY
		#auftrag,
		#mitarbeitergruppe,
		gbtätigkeitsart.aussen
) t on t.#auftrag=gbauftrag.id 

JOIN GBMitarbeitergruppe on GBMitarbeitergruppe.ID=#Mitarbeitergruppe 

JOIN GBMitarbeitergruppeStundensatz
	ON GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=t.#Mitarbeitergruppe 
	AND GBMitarbeitergruppeStundensatz.#Stundensatz = GBAuftrag.#Stundensatz

WHERE {gbauftragFilterExpression}
GROUP BY
	GBMitarbeitergruppe.Kurzname,
	#Auftrag,
	#Auftragsart
	{showEuroSql}
ORDER BY
	#Auftragsart";

            return returnSql;
        }
    }
}
