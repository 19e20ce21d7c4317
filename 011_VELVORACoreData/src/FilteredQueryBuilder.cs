using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Builds the select of a lookup from its ILoaderQuery, limited to the ids in IDFilter when
    /// that holds any.
    /// </summary>
    public class FilteredQueryBuilder : IQueryBuilder
    {
        /// <summary>
        /// Most "ID IN (...)" groups a select may hold.
        /// </summary>
        public static int MaxIdChunks { get; set; } = 20;

        /// <summary>
        /// Most ids in one "ID IN (...)" group.
        /// </summary>
        public static int IdChunkSize { get; set; } = 100;

        public ILoaderQuery Query { get; }

        /// <summary>
        /// Ids the result is limited to; an entry may hold several ids separated by commas.
        /// </summary>
        public HashSet<string> IDFilter { get; } = new HashSet<string>();

        public FilteredQueryBuilder(ILoaderQuery query)
        {
            Query = query;
        }

        public string GetSelectCommand()
        {
            var sql = GetSelectCommandText();
            if (!string.IsNullOrEmpty(Query.Order))
            {
                sql += " ORDER BY " + Query.Order;
            }
            return sql;
        }

        protected virtual string GetSelectCommandText()
        {
            var sql = string.Format("SELECT {0} FROM {1} WITH (NOLOCK) {2}", GetSpalten(), Query.TabellenName, Query.Joins);

            var conditions = new ConditionBuilder(Query.Where);
            conditions.AddBedingung(GetIdFilterCondition());
            var where = conditions.ToConditionWithAND();
            if (where.Length > 0)
            {
                sql += " WHERE " + where;
            }
            return sql;
        }

        protected string GetSpalten()
        {
            return string.IsNullOrEmpty(Query.SpaltenOhneID) ? Query.IDName : Query.IDName + "," + Query.SpaltenOhneID;
        }

        /// <summary>
        /// The ids are parsed as numbers, split into groups of IdChunkSize and joined with OR; more
        /// than MaxIdChunks groups throw a TooManyIdChunksException.
        /// </summary>
        private string GetIdFilterCondition()
        {
            var ids = IDFilter.SelectMany(TreeIds.Convert).Distinct().ToList();
            if (ids.Count == 0)
            {
                return null;
            }

            var chunks = new List<string>();
            for (int i = 0; i < ids.Count; i += IdChunkSize)
            {
                chunks.Add(string.Format("{0} IN ({1})", Query.IDName, string.Join(",", ids.Skip(i).Take(IdChunkSize))));
            }
            if (chunks.Count > MaxIdChunks)
            {
                throw new TooManyIdChunksException(string.Format("Es sind {0} ID-Gruppen nötig, erlaubt sind höchstens {1}.", chunks.Count, MaxIdChunks));
            }
            return "(" + string.Join(" OR ", chunks) + ")";
        }
    }
}
