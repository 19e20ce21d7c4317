/*
 * Builds the SQL that loads day records for one or more employees over an inclusive day range.
 * Select reads the current MitarbeiterId and Datum, so it covers a single day.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL.Tagestamm
{
    /// <summary>
    /// Select query for one employee on one day, built from MitarbeiterId and Datum.
    /// </summary>
    public class TagestammQuery : ISelectQuery
	{
		public int MitarbeiterId { get; set; }
		public DateTime Datum { get; set; }

		public IEnumerable<object> Parameters { get; }
		public string Select => GetTagestammSelect(Datum, null, MitarbeiterId);
		public string TableSelect { get; } = null;

        // Load range für Übersicht
		public string GetTagestammSelect(DateTime datumVon, DateTime? datumBis, params int[] mitarbeiterIds)
		{
            var mitarbeiter = string.Join(",", mitarbeiterIds);

			// Without an end date the range covers only the day of datumVon.
			datumBis = datumBis ?? datumVon;
			// The upper bound is one second before the next midnight, so rows with a time part on
			// the last day still match, for example up to 23:59:59.
			var loadBis = datumBis.Value.Date.AddDays(1).AddSeconds(-1);

			return $@"/* GetTagestammSelect */
SELECT *
FROM GBTageStamm
WHERE #Mitarbeiter in ({mitarbeiter})
	and Datum >= '{datumVon.Date.ToIso8601()}'
	and Datum <= '{loadBis.ToIso8601()}'
			";
		}
	}
}
