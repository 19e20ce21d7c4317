/*
 * Supplies revenue tables per address for one address type. Each subclass passes one Adresstyp to
 * the abstract base constructor and sets its own Execute name. The base formats the enum's integer
 * value into the query's {0} placeholder, and loading goes through the inherited Load.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Eine Ausweisung des Umsatzes der letzten Jahre für einen <see cref="Adresstyp"/>
	/// </summary>
	public abstract class UmsatzJeAdresstyp : TableManagementDescription
	{
		/// <summary>
		/// The numbers are compared directly against #adresstyp in the query, so they must equal
		/// the database keys.
		/// </summary>
		public enum Adresstyp
		{
			Kostenträger = 4,
			Auftraggeber = 1,
		}
		/// <summary>
		/// Amounts come from bookings of the last six calendar years on Vorgang types 2, 3 and 4,
		/// where Buchungsart % 100 is in (-3,1,2,3); for example, -103 gives -3 and matches. Rows
		/// are reported under the address that view_mmc_Adr_untergeordnet maps the order address
		/// to. Name is Firma with line breaks turned into ', ', otherwise 'Vorname Nachname'. A
		/// Vorname alone gives 'Vorname ', and neither part gives null.
		/// </summary>
		private const string selectUmsatzAdresse = @"

SELECT GBAdresse.Kurzname,
case when Firma is not null then 
	replace( Firma , char(13) + char(10), ', ')
else
	isnull(Vorname+' ','') + isnull(Nachname,case when Vorname is null then null else '' end)
end Name,
v.Datum,
Umsatz Betrag
from view_mmc_Adr_untergeordnet test
inner join(  

SELECT GBAuftragAdresse.#Adresse, GBVorgang.Datum, Betrag Umsatz  
FROM  GBAuftragAdresse  
join GBAdresse on GBAuftragAdresse.#Adresse=GBAdresse.ID  
join GBVorgang on GBVorgang.#Auftrag=GBAuftragAdresse.#Auftrag  
join GBRechnung firma_GBRechnung on firma_GBRechnung.#Vorgang=GBVorgang.ID  
join GBBuchung on GBBuchung.#Rechnung=firma_GBRechnung.ID
WHERE year(GBBuchung.Datum) between year(Dateadd(YEAR,-5,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) AND year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
and #adresstyp={0}  
and GBVorgang.#Vorgangsart in (2,3,4)  
and GBBuchung.#Buchungsart%100 in (-3,1,2,3)  

) v on v.#adresse=test.#adresse  
join GBAdresse on GBAdresse.ID=test.ID

";
		public UmsatzJeAdresstyp(Adresstyp adressTyp, IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = string.Format(selectUmsatzAdresse, (int)adressTyp);
		}
	}

	/// <summary>
	/// Eine Ausweisung des Umsatzes der letzten Jahre für <see cref="UmsatzJeAdresstyp.Adresstyp.Auftraggeber"/>
	/// </summary>
	public class UmsatzJeAuftraggeber : UmsatzJeAdresstyp
	{
		public UmsatzJeAuftraggeber(IDataContext dataContext)
			: base(Adresstyp.Auftraggeber, dataContext)
		{
			Execute = "Umsatz Auftraggeber- Hauptadressen";
		}
	}

	/// <summary>
	/// Eine Ausweisung des Umsatzes der letzten Jahre für <see cref="UmsatzJeAdresstyp.Adresstyp.Kostenträger"/>
	/// </summary>
	public class UmsatzJeKunde : UmsatzJeAdresstyp
	{
		public UmsatzJeKunde(IDataContext dataContext)
			: base(Adresstyp.Kostenträger, dataContext)
		{
			Execute = "Umsatz Kostenträger- Hauptadressen";
		}
	}
}
