/*
 * Builds the select for the whole print list, joined with the document, its lowest Vorgangsart and
 * document-monitor data, with newest Datum first. The delegates given at construction are called
 * on every read of Select, so the employee-address filter and the own-jobs restriction follow the
 * current settings. TableSelect reads the editable subset, with DruckHost aliased as
 * Ausführender_Computer to match the item and the repository.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class DrucklisteQuery : ISelectQuery
    {
        private readonly Func<bool> MitarbeiteradressenSperren;
        private readonly Func<bool> OwnedPrintJobsOnly;
        private readonly Func<int> UserId;

        public string Select
        {
            get
            {
                // Subquery v keeps one row per document by taking MIN(#Vorgangsart), and
                // Dokumentablage is 1 when any Vorgang refers to the document. In_Bearbeitung is 1
                // when a monitor row matches.
                var select =
@"
select
	gbdruckliste.ID,
	#Benutzer,
	drucken,
	cast(CASE WHEN monitor.id is null then 0 else 1 end as bit) In_Bearbeitung,
	monitor.#Benutzer#Bearbeiter,
	DruckMeldung,
	GBDruckliste.#Druckart,
	gbdruckliste.#Dokument,
	v.#Vorgangsart,
	convert(varchar, gbdokument.id)+Dokumenttyp Datei,
	gbdruckliste.Datum,
	gbdruckliste.#Auftrag,
	gbdruckliste.#Adresse,
	gbdokument.erzeugt Dokument_erzeugt,
	cast (case when v.#dokument is null then 0 else 1 end as bit) Dokumentablage,
	DruckHost Ausführender_Computer,
	DruckStart as Druckauftrag_übergeben,
	#Benutzer#Übergeben_von
from gbdruckliste 
left join
(
	select gbvorgang.#dokument, MIN(gbvorgang.#Vorgangsart) #Vorgangsart
	from gbvorgang
	join gbdruckliste on gbdruckliste.#Dokument=gbvorgang.#Dokument
	where gbvorgang.#dokument is not null
	group by gbvorgang.#dokument
) v on v.#dokument=gbdruckliste.#dokument
join gbdokument on gbdruckliste.#dokument=gbdokument.id
LEFT JOIN
(
	SELECT GBDokumentMonitor.ID, GBDokumentInfo.#Dokument, GBDokumentMonitor.#Benutzer#Bearbeiter
	FROM GBDokumentMonitor
	JOIN GBDokumentInfo on GBDokumentInfo.ID=GBDokumentMonitor.#DokumentInfo
) monitor ON Monitor.#dokument=gbdokument.id
";

                var orderby = "gbdruckliste.Datum desc, gbdruckliste.ID desc";

                // The WHERE clause is added only when the builder returns non-empty text, so with
                // both options off the list is unfiltered.
                var builder = new ConditionBuilder();

                if (MitarbeiteradressenSperren())
                {
                    builder.AddBedingung($"#Adresse is null or #Adresse not in (select #Adresse from GBMitarbeiter)");
                }

                if (OwnedPrintJobsOnly())
                {
                    var userid = UserId();
                    // The user id is written into the SQL as a number.
                    builder.AddBedingung($"#Benutzer = {userid}");
                }

                if (builder.ToConditionWithAND().Length > 0)
                    select += " where " + builder.ToConditionWithAND();

                select += " order by " + orderby;

                return select;
            }
        }
        /// <summary>
        /// The delegates are stored without being called. They run each time Select is read.
        /// </summary>
        public DrucklisteQuery(Func<bool> mitarbeiteradressenSperren, Func<bool> ownedPrintJobsOnly, Func<int> userId)
        {
            MitarbeiteradressenSperren = mitarbeiteradressenSperren;
            OwnedPrintJobsOnly = ownedPrintJobsOnly;
            UserId = userId;
        }

        /// <summary>
        /// The alias lets the repository clear Ausführender_Computer, which maps back to DruckHost.
        /// </summary>
        public string TableSelect => @"
select
  ID,
	drucken,
	#Druckart,
	DruckMeldung,
	DruckHost Ausführender_Computer
from GBDruckliste
";
        public IEnumerable<object> Parameters => null;
    }
}
