/*
 * Computes a single float: the unbilled Nebenkosten within a date range, summed over orders that
 * are not locked. The range is handed to the base class.
 */
using VELVORA.GEObüro.ML;
using System;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
	/// <summary>
	/// Eine Ausweisung des Abrechnungspotential in Bezug auf noch nicht abgerechnete Nebenkosten
	/// </summary>
	internal class AbrechnungspotentialNebenkosten : ZeitBereichManagementDescription<float>
	{
		/// <summary>
		/// This constructor does not fill the '{0}' and '{1}' bounds. Grouping by the constant Art
		/// yields one row, or no row when nothing matches.
		/// </summary>
		readonly string selectAbrechnungspotentialNebenkosten = @"
			select sum(kosten.Betrag)
			from gbauftrag firma_gbauftrag
			join (
				select #Auftrag, 'Nebenkosten' Art, sum(GBNebenkosten.Betrag) Betrag
				from GBNebenkosten 
				where GBNebenkosten.abgerechnet = 0 AND Datum between '{0}' AND '{1}'
			group by #Auftrag
			) kosten on kosten.#Auftrag=firma_gbauftrag.ID
			where gesperrt_seit is null 
			group by kosten.Art
			";

		public AbrechnungspotentialNebenkosten(IDataContext dataContext, Range<DateTime> dateRange)
			: base(dataContext, dateRange)
		{
			SqlSource = selectAbrechnungspotentialNebenkosten;
		}
	}
}
