/*
 * Builds the select for the revenue types of one Kapitel, together with the linked account id. The
 * Kapitel value is placed into a quoted SQL literal instead of being passed as a parameter.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
	internal class ErlösartenQuery : ISelectQuery
	{
		const string select =
@"
SELECT gberlösart.ID,Kapitel,geoKonto,Buchungstyp,[Text],Farbe,gbkonto.ID as #Konto
FROM gberlösart
LEFT JOIN gbkonto ON gbkonto.id=gberlösart.#Konto
WHERE Kapitel='{0}'";

		public IEnumerable<object> Parameters => null;
		public string Select { get; private set; }
		public string TableSelect
		{
			get
			{
				return
@"
SELECT *
FROM gberlösart";
			}
		}

		public ErlösartenQuery(string kapitel)
		{
			// Single quotes are doubled, so "A'B" becomes 'A''B'; a null kapitel is formatted as
			// an empty string, giving Kapitel=''.
			Select = string.Format(select, kapitel?.Replace("'", "''"));
		}
	}
}
