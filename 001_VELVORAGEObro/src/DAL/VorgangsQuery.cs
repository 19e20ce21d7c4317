/*
 * Builds the SQL text for a list of GBVorgang rows. Each row is joined with its process type, its
 * GEOgraf history and a money table built from invoices, offers and incoming invoices. Select
 * wraps SelectBase, which embeds GetBeträgeStatement. The flags and Filter are read every time
 * Select is evaluated, so they must be set before fetching the text. All values are written into
 * the SQL itself, and Parameters is null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.DAL
{
    public class VorgangsQuery : ISelectQuery
    {
        private readonly IFirmaSelection firmaSelection;
        private readonly ColumnFilterDescription columnFilterDescription;

        public VorgangsQuery(IFirmaSelection firmaSelection,ColumnFilterDescription columnFilterDescription)
        {
            this.columnFilterDescription = columnFilterDescription;
            this.firmaSelection = firmaSelection;
        }

        public bool KeineGeldbeträge { get; set; }

        public bool Zusammenfassung { get; set; }

        public string Filter { get; set; }

        public bool NurRechnungsVorgänge { get; set; }

        private string GetBeträgeStatement()
        {
            // Returns one all-null row with the same column names as the full statement. The join
            // and the outer column list stay valid, but no amounts are computed, and no process id
            // matches that row.
            if (KeineGeldbeträge)
            {
                return @"
select null _#rechnung,
	NULL #Eingangsrechnung,
	null #vorgang,
	null Buchungszeichen,
	null #Kostenstelle,
	null Betrag,
	null #Rechnungsdaten,
null gezahlt";
            }
            else
            {
                // Only when the column filter is on #Auftrag and Zusammenfassung is off, each
                // branch of the union is limited to the filter's IDs. Those IDs are inserted
                // verbatim into an in(...) list.
                string beAng = !Zusammenfassung && IsAuftragsFilter() ? $"where #Auftrag in({columnFilterDescription.IDs})" : "";

                // For invoices, bookings with Buchungsart 0 to 200 sum to Betrag, and Buchungsart
                // -1 bookings, negated, sum to gezahlt. Incoming invoices flip both signs.
                // Example: bookings of 100 (type 10) and -40 (type -1) give an invoice Betrag 100
                // and gezahlt 40, but an incoming invoice Betrag -100 and gezahlt -40.
                string result = $@"
select gbrechnung.id _#rechnung, NULL #Eingangsrechnung, #vorgang, Buchungszeichen,  gbrechnung.#Kostenstelle,
Convert(Money, sum(case when #Buchungsart between 0 and 200 then betrag else 0 end)) Betrag, 
#Rechnungsdaten,
Convert(Money, sum(case when #Buchungsart=-1 then -betrag else 0 end)) gezahlt 
from GBRechnung 
left join GBBuchung on gbrechnung.id=gbbuchung.#rechnung 
{beAng}
group by gbrechnung.id, #Rechnungsdaten, #vorgang, Buchungszeichen, gbrechnung.#Kostenstelle 

union

select gbangebot.id _#rechnung, null #Eingangsrechnung, gbangebot.#vorgang
, null Buchungszeichen, null #Kostenstelle, gbangebot.Betrag
,#Rechnungsdaten, null gezahlt 
FROM GBAngebot {beAng}
UNION

select NULL _#rechnung, GBEingangsrechnung.Id #Eingangsrechnung, #vorgang, NULL,  GBEingangsrechnung.#Kostenstelle,
Convert(Money, sum(case when #Buchungsart between 0 and 200 then -betrag else 0 end)) Betrag, 
NULL,
Convert(Money, sum(case when #Buchungsart=-1 then betrag else 0 end)) gezahlt 
FROM dbo.GBEingangsrechnung
left join GBBuchung on dbo.GBEingangsrechnung.id=gbbuchung.#Eingangsrechnung
{beAng}
group by dbo.GBEingangsrechnung.id, #vorgang, GBEingangsrechnung.#Kostenstelle 
";
                return result;
            }
        }

        private bool IsAuftragsFilter()
        {
            return columnFilterDescription.ColumnName == "#Auftrag";
        }

        protected string SelectBase
        {
            get
            {
                string subBetraege = GetBeträgeStatement();
                string needed_status_columns = SqlVorgangsStatus.GetColumnQuery("t", false) + ", ";
                // EditDatum falls back to geplant when Datum is null. With NurRechnungsVorgänge
                // the money table is inner-joined, so only processes with at least one money row
                // remain. Otherwise every process stays. A process with several money rows appears
                // once per row.
                string subquery = $@"{needed_status_columns}t.*,GBGEOgrafHistorie.#GEOgrafProjekt
, isnull(t.Datum,geplant) EditDatum, _#rechnung, #Rechnungsdaten, #eingangsrechnung, Betrag, Gezahlt
, Buchungszeichen,r.#Kostenstelle , GBVorgangsart.Dokumentablage _dokumentablage, VorOrtTermin, GBVorgangsart.AdresseEditierbar, GBVorgangsart.AuftragEditierbar
from GBVorgang t 
{(NurRechnungsVorgänge ?"": "left ")}join ({subBetraege}) r on t.id=r.#vorgang 
left join GBVorgangsart on t.#Vorgangsart = GBVorgangsart.ID
left join GBGEOgrafHistorie ON t.#GEOgrafHistorie=GBGEOgrafHistorie.ID";

                if (Filter?.Length > 0)
                {
                    subquery += $" where ({Filter})";
                }

                return subquery;
            }
        }

        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                string constraint = "";
                if (IsAdressFilter())
                {
                    // A null FirmaId adds no restriction, and a negative id stands for all
                    // companies. For a chosen company, only processes with no Auftrag or with an
                    // Auftrag of that company are kept.
                    if (firmaSelection.FirmaId != null)
                    {
                        int firmaId = firmaSelection.FirmaId.Value;
                        if (firmaId >= 0) /*Firma ausgewählt, aber nicht Alle Firmen*/
                        {
                            constraint = $@"(#Auftrag is null or #Auftrag in(
									select GBAuftrag.ID 
									from gbauftrag 
									where #firma={firmaId}))";
                        }
                    }
                }

                string select = "SELECT " + SelectBase ;
                if (!string.IsNullOrWhiteSpace(constraint))
                {
                    // SelectBase adds WHERE under the same Filter?.Length > 0 test. So the
                    // constraint is joined with AND in that case and opens its own WHERE
                    // otherwise. The two tests must stay alike.
                    select = select + (Filter?.Length > 0 ? $" AND {constraint}" : $" WHERE {constraint}");
                }
                return select;
            }
        }
        public string TableSelect => $"SELECT * FROM GBVorgang";

        private bool IsAdressFilter()
        {
            return columnFilterDescription.ColumnName == "#Adresse";
        }
    }
}
