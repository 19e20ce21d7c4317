/*
 * Turns the quick-start search text into a WHERE clause for the GBSchnellStart query. An optional
 * company filter is added to it.
 */
using System;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Data
{
    public class SchnellStartCondition : ICondition
    {
        public string SearchText { get; set; }

        private readonly IFirmaSelection firmaSelection;

        public SchnellStartCondition(IFirmaSelection firmaSelection = null)
        {
            this.firmaSelection = firmaSelection;
        }

        public string AddWhereTo(string select)
        {
            var where = " WHERE ";
            // Single quotes are doubled so the text stays inside its SQL literal. Empty or null
            // text produces TableId=-1 instead. Otherwise the clause matches captions that start
            // with the text, or search text that contains '#' followed by the text.
            var searchText = SearchText?.Replace("'", "''");
            where += string.IsNullOrEmpty(searchText) ? "TableId=-1" : string.Format("(Caption like '{0}%' OR SEARCHTEXT like '%#{0}%')", searchText);
            // The filter is added only when a company id is set and is not -1. Rows with no
            // company match every company.
            if (firmaSelection?.FirmaId != null)
            {
                if (firmaSelection?.FirmaId != -1)
                {
                    where += string.Format(" AND (#Firma={0} OR #Firma IS NULL)", firmaSelection.FirmaId);
                }
            }

            return select + where;
        }
    }
}
