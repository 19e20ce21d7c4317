/*
 * Computes a single float: the cost of unbilled diary lines within a date range, summed over
 * orders that are not locked. The range is handed to the base class.
 */
using VELVORA.GEObüro.ML;
using System;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
	/// <summary>
	/// Eine Ausweisung des Abrechnungspotential in Bezug auf noch nicht abgerechnete Stunden
	/// </summary>
	internal class AbrechnungspotentialStunden : ZeitBereichManagementDescription<float>
	{
		/// <summary>
		/// Only activity types with Info = 0 count. This constructor does not format the '{0}' and
		/// '{1}' bounds. Grouping by the constant Art gives one row, or none when no line matches.
		/// </summary>
		readonly string selectAbrechnungspotentialStunden = @"
			select sum(kosten.Betrag)
			from gbauftrag firma_gbauftrag
			join (
				select GBTagezeile.#Auftrag
					, 'Stunden' Art
					, sum(GBTagezeile._Kosten) Betrag
				from GBTagezeile

				/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
				JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

				where GBTagezeile.abgerechnet = 0 AND GBTagezeile.Datum between '{0}' AND '{1}'
				group by GBTagezeile.#Auftrag
			) kosten on kosten.#Auftrag=firma_gbauftrag.ID
			where gesperrt_seit is null 
			group by kosten.Art
			";

		public AbrechnungspotentialStunden(IDataContext dataContext, Range<DateTime> dateRange)
			: base(dataContext, dateRange)
		{
			SqlSource = selectAbrechnungspotentialStunden;
		}
	}
}
