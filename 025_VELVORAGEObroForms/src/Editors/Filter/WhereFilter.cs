/*
 * A find filter that sets a view's row filter to a where clause produced on demand, optionally
 * ANDed with the clause of another IWhereProvider. Filter input, initial input and EndFiltering
 * are delegated to a DefaultFilter. Because the class is also an IWhereProvider, one WhereFilter
 * can feed its clause into another.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using System;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class WhereFilter: IFindFilter, IWhereProvider
    {
        readonly DefaultFilter filter;
        readonly Func<string> where;
        private readonly IWhereProvider whereFilter;

        /// <summary>
        /// Wraps the fixed string in a delegate and uses no extra provider.
        /// </summary>
        public WhereFilter(string where) : this(() => where, null)
        {
        }

        public WhereFilter(Func<string> where, IWhereProvider whereFilter = null)
        {
            this.whereFilter = whereFilter;
            this.where = where;
            filter = new DefaultFilter();
        }

        public string GetFindFilterColumns(string filterText) => null;

        public void BeginFiltering(object dataSource)
        {
            filter.BeginFiltering(dataSource);
            DataView view = (DataView)dataSource;
            view.RowFilter = GetWhere();
        }

        public void EndFiltering(object dataSource) => filter.EndFiltering(dataSource);

        public string GetFilterInput(string inputText, object dataSource) => filter.GetFilterInput(inputText, dataSource);

        public string GetInitFilterInput() => filter.GetInitFilterInput();

        public string GetWhere()
        {
            string where = this.where();
            string additionalWhere = whereFilter?.GetWhere();
            // For example, "a=1" with the extra clause "b=2" gives "(a=1) AND (b=2)". A blank own
            // clause yields just "b=2", and a blank or null extra clause leaves the own clause
            // unchanged.
            if (!string.IsNullOrWhiteSpace(additionalWhere))
            {
                where = string.IsNullOrWhiteSpace(where) ? additionalWhere : $"({where}) AND ({additionalWhere})"; 
            }
            return where;
        }
    }
}
