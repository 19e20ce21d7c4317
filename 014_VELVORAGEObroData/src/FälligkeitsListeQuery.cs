/*
 * Produces the SQL for a due-date list of incoming invoices: each GBEingangsrechnung row is joined
 * to totals aggregated from its GBBuchung entries, optionally limited to one company and to
 * invoices with an open rest, and sorted by due date and document number. Parameters is null, so
 * the filter values are written straight into the SQL text.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data;

public class FälligkeitsListeQuery : ISelectQuery
{
    /// <summary>
    /// Any negative value, including the default -1, means no company filter.
    /// </summary>
    public int Firma { get; set; } = -1;
    /// <summary>
    /// Inserted verbatim into the inner GBBuchung query before its WHERE; null adds nothing.
    /// </summary>
    public string Join { get; set; }
    public bool NurOffene { get; set; }

    public IEnumerable<object> Parameters
    {
        get { return null; }
    }

    public string Select
    {
        get
        {
            return CreateSelect();
        }
    }

    public string TableSelect
    {
        get { return "select * from GBEingangsrechnung"; }
    }

    private string CreateSelect()
    {
        var whereFirma = Firma >= 0 ? "WHERE #Firma=" + Firma : "";
        // "where 1=1" keeps the outer WHERE clause present when open-only filtering is off.
        var whereNurOffene = NurOffene ? "where rest <> 0 " : "where 1=1 ";

        // Betrag negates the sum of bookings with a positive type, Netto divides type-11 bookings
        // by 1 plus the VAT rate, Rest subtracts the type -1 payments; e.g. a type-11 booking of
        // -119 at 19% and a payment of 119 give Betrag 119, Netto 100, Gezahlt 119, Rest 0.
        return @"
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
	" + Join + @"
	" + whereFirma + @"
	group by #Eingangsrechnung

) b on #Eingangsrechnung#E_Rechnung=e.ID 
left join GBVorgang on GBVorgang.ID=#Vorgang 
" + whereNurOffene + @"
order by fällig_am, e.Belegnr";
    }
}
