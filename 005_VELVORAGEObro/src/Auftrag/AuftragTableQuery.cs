/*
 * Builds the parameterised SELECT for a table whose rows point to Aufträge through #Auftrag. The
 * query is restricted to the selected Ids and extended by the AuftragAdresseQueryBuilder for the
 * summary view.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;

namespace VELVORA.GEObüro.Auftrag
{
    public class AuftragTableQuery : ISelectQuery
    {
        private readonly string tableName;
        private readonly string order;
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
        private readonly System.Lazy<IIdSelections> idSelections;

        public AuftragTableQuery(string tableName, AuftragAdresseQueryBuilder auftragQueryBuilder, System.Lazy<IIdSelections> idSelections, string order = null)
        {
            this.idSelections = idSelections;
            this.tableName = tableName;
            this.order = order;
            this.auftragQueryBuilder = auftragQueryBuilder;
        }

        public SelectionType SelectionMode => idSelections.Value.SelectionMode;
        public int[] Ids => idSelections.Value.Ids;

        /// <summary>
        /// Set only as a side effect of reading Select. Read it after Select so the bindings match
        /// the SQL that was returned.
        /// </summary>
        public IEnumerable<object> Parameters { get; private set; }

        /// <summary>
        /// Rebuilds and recompiles the query on every read.
        /// </summary>
        public string Select => GetSelectForTable();

        private string GetSelectForTable()
        {
            var query = new Query()
                .Select("t.*")
                .From(tableName + " AS t")
                .WhereIn("t.#Auftrag", Ids);

            if (order != null)
            {
                query.OrderBy(order);
            }

            // With a null builder, the query stays a plain Id filter. In Zusammenfassung mode
            // these calls add the GBAuftrag join, the Abschnitt column and an OR over the
            // Abschnitte of the selected Aufträge.
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query);
            auftragQueryBuilder?.AddWhereRecursive(query);

            var compiled = query.Compile();
            Parameters = compiled.Bindings;

            return compiled.RawSql;
        }

        /// <summary>
        /// Unfiltered and without parameters, unlike Select.
        /// </summary>
        public string TableSelect => "SELECT * FROM " + tableName;
    }
}
