/*
 * Builds the SQL for SFibuData.CreateTable: one row per invoice with its bookings before the
 * cutoff summed as Netto, plus cost fields from the order user data and the order type.
 * LaufendeNummer counts from 1 in invoice ID order. Orders whose user data has Extern set are left
 * out, and orders without a user data row are kept.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class SapBsCoData : SFibuData
	{
		public SapBsCoData(IDbConnector connector) : base(connector)
		{
		}

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			// A negative firma leaves {1} empty, so invoices of all companies are returned.
			return string.Format(
@"
SELECT Cast(ROW_NUMBER() over (ORDER BY gbrechnung.id) AS INT) LaufendeNummer,
	GBAuftrag.Nummer,
	GBAuftragUserdaten.Kostenstelle_612_I,
	gbauftragsart.Finanzposition,
	GBAuftragUserdaten.Kostenträger_Kostenstelle,
	GBAuftragUserdaten.Kostenträger_PSP,
	GBAuftragUserdaten.Kostenträger_Kostenart,
	gbbuchung.Betrag Netto
FROM GBRECHNUNG 
JOIN (
	select #Rechnung, sum(Betrag) Betrag
	from GBBuchung 
	where Betrag<>0 and Buchen=1 and #Buchungsart>0 and #Buchungsart%100 <> 3 and Datum<'{0}' 
	group by #Rechnung
) gbbuchung ON gbrechnung.id=gbbuchung.#rechnung 
JOIN gbauftrag ON gbauftrag.id=gbrechnung.#auftrag
JOIN gbauftragsart ON gbauftragsart.id=gbauftrag.#auftragsart 
left join GBAuftragUserdaten ON GBAuftragUserdaten._#Auftrag = GBAuftrag.ID
WHERE ISNULL(gbauftragUserdaten.Extern,0)=0
{1}
ORDER BY GBRechnung.ID",
	 stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), firma >= 0 ? string.Format(" AND gbrechnung.#Firma={0} ", firma) : "");
		}
	}
}
