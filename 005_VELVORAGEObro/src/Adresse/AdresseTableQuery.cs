/*
 * Builds the SELECT for a table that depends on addresses. It takes every column of tableName
 * under the alias t, filters it through the AdresseQueryBuilder and orders it if asked. It then
 * compiles the query to raw SQL and its bindings. Each read of Select rebuilds and recompiles the
 * whole query.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.Core.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Adresse
{
    public class AdresseTableQuery : ISelectQuery
    {
        private readonly string tableName;
        private readonly string order;
        private readonly AdresseQueryBuilder adresseQueryBuilder;

        public AdresseTableQuery(string tableName, AdresseQueryBuilder adresseQueryBuilder, string order = null)
        {
            this.tableName = tableName;
            this.order = order;
            this.adresseQueryBuilder = adresseQueryBuilder;
        }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select
        {
            get { return GetSelect(); }
        }

        private string GetSelect()
        {
            var query = new SqlKata.Query()
                .Select("t.*")
                .From(tableName + " AS t");
            adresseQueryBuilder.AddWhere(query, "t");
            // order goes to OrderBy exactly as given, and a null order skips sorting.
            if (order != null)
                query.OrderBy(order);
            adresseQueryBuilder.AddWhereRecursive(query);

            var compiled = query.Compile();
            // Parameters is assigned only here, so Select must be read before Parameters, which
            // stays null until then.
            Parameters = compiled.Bindings;
            return compiled.RawSql;
        }

        public string TableSelect
        {
            // This ignores both the address filter and the order and lists the whole table.
            get { return "SELECT * FROM " + tableName; }
        }
    }
}
