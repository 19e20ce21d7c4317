using System.Linq;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The data of a lookup read with a select from its query builder, which may limit the rows
    /// to the ids of its filter.
    /// </summary>
    public abstract class FilterModel : LoaderModel
    {
        private bool withFilter = true;

        protected FilterModel(FilteredQueryBuilder queryBuilder)
        {
            QueryBuilder = queryBuilder;
        }

        public FilteredQueryBuilder QueryBuilder { get; }

        /// <summary>
        /// While set (the archived records are shown), every filter model reads its rows again on each Load.
        /// </summary>
        public static bool ReloadHash { get; set; }

        protected override bool MustReload => ReloadHash;

        /// <summary>
        /// Whether the rows are limited: true while the filter holds ids.
        /// </summary>
        public bool ActiveFilter => QueryBuilder.IDFilter.Count > 0;

        /// <summary>
        /// Reads the data again: only the rows of the filtered ids, or all rows.
        /// </summary>
        public void Load(bool withFilter)
        {
            this.withFilter = withFilter;
            Invalidate();
            Load();
        }

        /// <summary>
        /// The select for the next load; without the filter the ids are left out of it.
        /// </summary>
        protected string GetSelect()
        {
            if (withFilter)
            {
                return QueryBuilder.GetSelectCommand();
            }
            var ids = QueryBuilder.IDFilter.ToList();
            QueryBuilder.IDFilter.Clear();
            try
            {
                return QueryBuilder.GetSelectCommand();
            }
            finally
            {
                QueryBuilder.IDFilter.UnionWith(ids);
            }
        }
    }
}
