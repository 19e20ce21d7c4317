/*
 * Supplies the SFibuData query for this variant: one row per single booking rather than
 * per-invoice sums, adding street, house number, Betreff and a Haushaltsstelle. The Leistungsdatum
 * column and its join are included only when HasLeistungsdatum reports it exists.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class BwData : SFibuData
	{
		public BwData(IDbConnector connector) : base(connector) { }

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			var isLeistungsdatumDefined = HasLeistungsdatum();
			// #Buchungsart%100 compares only the last two digits, so 102 passes as 2 while 103
			// does not. Ust is returned as an empty money column. The Haushaltsstelle is the
			// address's account name, falling back to the Auftragsart's finanzposition. Sorting by
			// abs(nummer) and then nummer descending puts 5 before -5.
			return "select gbrechnung.Buchungszeichen, gbrechnung.nummer, storno.Nummer StornoNummer, gbbuchung.betrag, #Buchungsart , gbbuchung.ustSatz, cast(null as money) Ust,"+
				"gbvorgang.datum, gbvorgang.frist,"+(isLeistungsdatumDefined ? "gbauftraguserdaten.leistungsdatum, ": string.Empty )+
				"Anrede, Vorname, Nachname,Vorname2, Nachname2,"+
				"postfach, postfachplz, plz, postfachort, ort, Firma, Abteilung,"+
				"Strasse,Hausnr,"+ //Nur für BW
				"gbauftrag.betreff, isnull(gbkonto.name,gbauftragsart.finanzposition) haushaltsstelle "+ //Nur für BW
				"from gbrechnung "+
				"left join gbrechnung storno on storno.ID = gbrechnung.#Rechnung#Storniert "+
				"join gbbuchung on gbrechnung.id = gbbuchung.#rechnung "+
				"join gbvorgang on gbvorgang.id = gbrechnung.#vorgang "+
				"join gbadresse on gbadresse.id = gbvorgang.#adresse "+
                  "left join gbkonto on gbkonto.id = gbadresse.#konto "+ //Nur für BW
                  "join gbauftrag on gbauftrag.id = gbrechnung.#auftrag "+
				(isLeistungsdatumDefined ? "left join gbauftraguserdaten on gbauftrag.id=gbauftraguserdaten._#auftrag " : string.Empty)+ 
				"join gbauftragsart on gbauftragsart.id = gbauftrag.#auftragsart " +
				"where gbrechnung.buchungszeichen is not null and #Buchungsart%100 in (1,2,4) and Betrag<>0 and GBBuchung.Datum<'" + stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'" +
                  ((firma >= 0) ? " and gbrechnung.#Firma=" + firma.ToString() : "") +
			   " and buchen=1 order by abs(gbrechnung.nummer), gbrechnung.nummer desc";
		}
    }

}
