/*
 * Appends the WHERE clause for the quick-start search to a given select, optionally limited to one
 * company.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Data
{
	public class SchnellStartCondition : ICondition
	{
		private readonly IFirmaSelection firmaSelection;

		public string SearchText { get; set; }

		public SchnellStartCondition(IFirmaSelection firmaSelection = null)
		{
			this.firmaSelection = firmaSelection;
		}

		public string AddWhereTo(string select)
		{
			// An empty search gives TableId=-1. Otherwise Caption must start with the text or
			// SEARCHTEXT contain it after a '#'; quotes are doubled, so O'B becomes O''B.
			var where = " WHERE ";
			where += string.IsNullOrEmpty(SearchText) ? "TableId=-1" : string.Format("(Caption like '{0}%' OR SEARCHTEXT like '%#{0}%')", SearchText.Replace("'", "''"));

			// A FirmaId equal to its default or -1 leaves companies unfiltered; any other value
			// keeps rows of that Firma or with no Firma.
			if (firmaSelection?.FirmaId != default)
			{
				if(firmaSelection?.FirmaId != -1)
					where += string.Format(" AND (#Firma={0} OR #Firma IS NULL)", firmaSelection.FirmaId);
			}

			return select + where;
		}
	}

}
