/*
 * Supplies the GBEingangsrechnung loader query. Table, ID, columns, joins and order are delegated
 * to a DefaultLoaderQuery, and only the where clause is replaced. The display column Name
 * concatenates fixed-width fields, some of them computed from bookings aggregated per invoice.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class EingangsrechnungQuery : ILoaderQuery
	{
		private DefaultLoaderQuery query;

		public EingangsrechnungQuery( IAdressDataManager adressDataManager )
		{
			// Fills the first placeholder of the AdressName format with an empty string; the
			// result is used as the SQL expression for the address.
			string anzeigeAdresse = String.Format( adressDataManager.AdressName, "" );
			var additionalColumns = new OrderedDictionary<string, string>();
			// Pads and cuts fields to fixed widths: 20 characters for BelegNr, 20 for Offen, and
			// 30 for the due-date part ('undefiniert' when fällig_am is NULL). For example,
			// BelegNr 1234 becomes "1234" followed by 16 spaces.
			additionalColumns.Add( "Name", $@"left(cast(BelegNr as varchar) + replicate(' ',20),20) 
										+ left(cast(Offen as varchar) + replicate(' ',20),20) 
										+ left(' fällig am: ' + ISNULL(cast(cast(fällig_am as date) as varchar),'undefiniert') + replicate(' ',30),30) 
										+ case when RechnungsNr is null then '' else ' Lieferant-Nr.: ' + RechnungsNr  + ' ' end + {anzeigeAdresse}" );
			additionalColumns.Add( "BelegNr", null );
			additionalColumns.Add( "fällig_am", null );
			additionalColumns.Add( "Rechnungsnr", null );
			additionalColumns.Add( "Adresse", anzeigeAdresse ?? "" );

			// Aggregates GBBuchung per invoice: Offen is the negated sum of all amounts, and
			// Betrag leaves out Buchungsart -1. Both joins are inner joins, so invoices without
			// bookings or without an address are not listed.
			string join = @"
join(
	select #Eingangsrechnung, 				
				sum(case when #Buchungsart<>-1 then betrag else 0 end) as Betrag, 
				-sum(betrag) as Offen, 
				max(Datum) as letzte, 				
				max(#Konto#Gegenkonto) as #Konto#Gegenkonto 
	from GBBuchung WITH (NOLOCK)
	where #Eingangsrechnung is not null 
	group by #Eingangsrechnung
) t on #Eingangsrechnung=GBEingangsrechnung.ID 
join GBAdresse a on a.ID = GBEingangsrechnung.#Adresse 
";
			query = new DefaultLoaderQuery( "GBEingangsrechnung", "GBEingangsrechnung.ID", additionalColumns, join, "", "" );
		}

		public bool NurUnbezahlte { get; set; }
		public string TabellenName => query.TabellenName;

		public string IDName => query.IDName;

		public string SpaltenOhneID => query.SpaltenOhneID;

		public string Joins => query.Joins;

		/// <summary>
		/// Replaces the where clause of the inner query; offen is the aggregated column from the
		/// join.
		/// </summary>
		public string Where => NurUnbezahlte ? "offen <> 0" : "";


		public string Order => query.Order;
	}
}
