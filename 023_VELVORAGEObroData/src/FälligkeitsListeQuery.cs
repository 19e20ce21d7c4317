/*
 * Builds the SQL for a due-date list of incoming invoices. Bookings are totalled per invoice,
 * joined to the invoice and its optional process, and ordered by due date and document number.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    public class FälligkeitsListeQuery : ISelectQuery
    {
        public string Join { get; set; }
        public bool NurOffene { get; set; }
        public int Firma { get; set; } = -1;

        public IEnumerable<object> Parameters => null;

        public string Select => CreateSelect();

        public string TableSelect => "select * from GBEingangsrechnung";

        private string CreateSelect()
        {

            // Firma filters the bookings inside the subquery, after the optional Join text; the
            // default -1 adds no company filter. NurOffene keeps only invoices whose Rest is not
            // zero.
            string firma = Firma >= 0 ? "WHERE #Firma=" + Firma : "";
            string where = NurOffene ? "where rest <> 0 " : "where 1=1 ";

            // Positive booking types are the charged amount (negated) and type -1 the payments.
            // For example, positive-type bookings summing to -100 and payments of 40 give Betrag
            // 100, Gezahlt 40 and Rest 60.
            return
$@"
select ISNULL(#Dokument,-1) #Dokument
	,e.[ID]
  ,e.[#Adresse]
  ,e.[#Auftrag]
  ,e.[#Vorgang]
	,GBVorgang.Frist
  ,e.[fällig_am]
  ,e.[geprüft_am]
  ,e.[#Benutzer#Prüfer]
  ,e.[Skonto]
  ,e.[bezahlt_am]
  ,e.[#Kostenstelle]
  ,e.[Lastschrift]
  ,e.[angewiesen_am]
  ,e.[Rechnungsnr]
  ,e.[Belegnr]

	, cast(b.betrag*e.skonto as money) Skontobetrag

	, b.#Eingangsrechnung#E_Rechnung
	, b.Buchungstext
	, b.Datum
	, b.Betrag
	, b.Netto
	, b.Gezahlt
	, b.Rest
	, b.Buchen

	, GBVorgang.Korrespondenznr
	, e.ID #Eingangsrechnung
from GBEingangsrechnung e 
join (

	select #Eingangsrechnung #Eingangsrechnung#E_Rechnung
		, max(Buchungstext) as Buchungstext
		, max(Rechnungsnr) as Rechnungsnr
		, min(Datum) Datum
		, -sum(case when #Buchungsart>0 then Betrag else 0 end) Betrag
		, -cast (sum(case when #Buchungsart=11 then Betrag/(1+isnull(ustsatz,0)/100) else 0 end) as money) Netto
		, sum(case when #Buchungsart=-1 then Betrag else 0 end) Gezahlt
		, -sum(case when #Buchungsart>0 then Betrag else 0 end) - sum(case when #Buchungsart=-1 then Betrag else 0 end) Rest
		, cast(max(case when #Buchungsart=-1 then 0 else buchen end) as bit) as Buchen 
	from GBBuchung 
	{Join}
	{firma}
	group by #Eingangsrechnung

) b on #Eingangsrechnung#E_Rechnung=e.ID 
left join GBVorgang on GBVorgang.ID=#Vorgang 
{where}
order by fällig_am, e.Belegnr";
        }
    }
}
