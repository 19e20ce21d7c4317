/*
 * Builds the SQL for invoices whose order user data has Extern set, summing bookings per invoice
 * and VAT rate before the cutoff and adding address, order and Abgabeart fields. The ISapData
 * lookups are passed unchanged to the SapData instance given to the constructor, so they use that
 * instance's connector and settings.
 */
using VELVORA.Core.Data;
using System;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System.Data.OleDb;
using System.Data;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class SapBsData : SFibuData, ISapData
	{
		/// <summary>
		/// Receives every ISapData call that this class makes.
		/// </summary>
		private readonly SapData sapData;

		public SapBsData(IDbConnector connector, SapData sapData) : base(connector)
		{
			this.sapData = sapData;
		}

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			// Placeholders {0} to {3} and {6} get empty strings, so "{0} ustSatz" simply selects
			// ustSatz and {5} groups the inner query by #Rechnung and ustSatz. {4} is the cutoff
			// as yyyyMMdd, and {7} is the optional company filter, empty for a negative firma.
			return string.Format(
@"
SELECT 
	gbrechnung.Buchungszeichen, 
	GBRechnung.Nummer, 
	GBRechnung.Datum RechnungsDatum, 
	gbabgabeart.Nummer AbgabeartNummer,
	gbbuchung.*, 
	cast(null as money) Ust, 
	gbvorgang.Datum, gbvorgang.Frist,
	gbadresse.Anrede, gbadresse.KundenNummer,
	gbauftragsart.Finanzposition, gbadresse.Vorname, gbadresse.Nachname, gbadresse.Firma,
	storno.Nummer StornoNummer,
	GBAdresseUserdaten.Kassenzeichen,
	GBAuftrag.Nummer AuftragsNummer,
	gbauftragsart.Name AuftragsartName,
	GBAdresseUserdaten.Geschäftspartnernummer 
FROM GBRECHNUNG 
LEFT JOIN gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert 
JOIN (
	select #Rechnung, {0} ustSatz, sum(Betrag) Betrag{1}
	from GBBuchung {2}
	where Betrag<>0 and Buchen=1 and #Buchungsart>0 and #Buchungsart%100 <> 3{3} and Datum<'{4}' 
	group by #Rechnung{5}{6}
) gbbuchung ON gbrechnung.id=gbbuchung.#rechnung 
JOIN gbvorgang ON gbvorgang.id=gbrechnung.#vorgang 
JOIN gbadresse ON gbadresse.id=gbvorgang.#adresse 
JOIN GBAdresseUserdaten ON GBAdresseUserdaten._#adresse=gbadresse.id
JOIN gbauftrag ON gbauftrag.id=gbrechnung.#auftrag 
JOIN gbauftragUserdaten ON gbauftrag.ID=_#Auftrag
LEFT JOIN gbauftragadresse aa ON aa.#adresse=gbvorgang.#adresse and aa.#auftrag=gbauftrag.id and aa.bemerkung is not null 
JOIN gbauftragsart ON gbauftragsart.id=gbauftrag.#auftragsart 
LEFT JOIN GBAbgabeart ON GBAbgabeart.ID=gbauftragsart.#Abgabeart
WHERE ISNULL(gbauftragUserdaten.Extern,0)=1
{7}
ORDER BY ABS(gbrechnung.nummer), gbvorgang.Datum",
	"", "", "", "",
	stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), ", ustSatz", "",
	firma >= 0 ? string.Format(" AND gbrechnung.#Firma={0} ", firma) : "");
		}

		public object GetAbgabeart(int auftragsArt)
		{
			return sapData.GetAbgabeart(auftragsArt);
		}

		public DataTable CreateLänderTable()
		{
			return sapData.CreateLänderTable();
		}

		public void SetAdresseGeändert(DateTime datum, int id)
		{
			sapData.SetAdresseGeändert(datum, id);
		}

		public object GetLastrechdate(DateTime rechDatum, DateTime ersteDatenAbgabe, string buchungszeichen, int rechnungID)
		{
			return sapData.GetLastrechdate(rechDatum, ersteDatenAbgabe, buchungszeichen, rechnungID);
		}
	}
}
