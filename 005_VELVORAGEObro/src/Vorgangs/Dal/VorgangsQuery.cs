/*
 * Builds the SQL text and parameter list for reading Vorgang rows. The query shape comes from
 * VorgangsQueryBuilder, and subclasses supply the two filters through the abstract AddInnerWhereTo
 * and AddOuterWhereTo. Each read of Select rebuilds and compiles the query and stores its bindings
 * in Parameters as a side effect, so read Parameters only after Select.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using SqlKata;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Vorgangs.Dal
{
    public abstract class VorgangsQuery : IIdSelectionsQuery
    {
        protected readonly VorgangsQueryBuilder queryBuilder;
        private readonly Lazy<IIdSelections> idSelections;

        public VorgangsQuery(VorgangsQueryBuilder queryBuilder, Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            this.queryBuilder = queryBuilder;
        }

        public SelectionType SelectionMode => idSelections.Value.SelectionMode;

        public IEnumerable<object> Parameters { get; private set; }

        /// <summary>
        /// A limit of 0, the default, or null adds no limit, because null &gt; 0 is false.
        /// </summary>
        public int? TableLoadLimit { get; set; } = 0;

        public string Select => GetSelect();
        public string TableSelect => queryBuilder.TableSelect;
        public object Id { get; set; }
        public int[] Ids => idSelections?.Value.Ids;


        #region Query

        private string GetSelect()
        {
            // The builder applies the inner filter to each amount subquery and the outer filter to
            // the main query.
            var query = queryBuilder.CreateQuery(AddInnerWhereTo, AddOuterWhereTo);
            OnCreateQuery(query);

            if (TableLoadLimit > 0)
                query.Limit(TableLoadLimit.Value).OrderByRaw("coalesce([t].[Datum],[geplant]) DESC");

            var sqlResult = query.Compile(false);
            // The bindings are stored here so they match the raw SQL just returned.
            Parameters = sqlResult.Bindings;
            return sqlResult.RawSql;
        }

        //Methoden für abgeleitete Klassen
        protected abstract void AddInnerWhereTo(Query query);
        protected abstract void AddOuterWhereTo(Query query);

        protected virtual void OnCreateQuery(Query query) { }

        #endregion
    }
}
