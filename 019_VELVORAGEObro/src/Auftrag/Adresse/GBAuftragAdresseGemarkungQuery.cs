/*
 * Builds the SQL text and bindings for addresses reached through an order's Gemarkungen. An inner
 * grouped query joins GBAuftragGemarkung to GBLinkGemarkungAdresse. The outer query reads it as
 * alias "z", filters on the selected ids again, and lets the builder add its join, section columns
 * and recursive filter. Reading Select compiles the whole query and, as a side effect, sets
 * Parameters. Parameters is therefore null until Select has been read, and it always holds the
 * bindings of the latest read.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using 		VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseGemarkungQuery : ISelectQuery
    {
        private const string Alias = "z";
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
        private readonly Lazy<IIdSelections> idSelections;

        public GBAuftragAdresseGemarkungQuery(AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            this.auftragQueryBuilder = auftragQueryBuilder;
        }

        public SelectionType SelectionMode => idSelections.Value.SelectionMode;
        public int[] Ids => idSelections?.Value.Ids;
        public IEnumerable<object> Parameters { get; private set; }
        public string Select => GetSelect();

        private string GetSelect()
        {
            Query queryGemarkungenAbschnitte = GetAuftragAbschnittGemarkungQuery();
            Query query = new Query()
                .Select("#Auftrag", "#Adresse", "#Adresstyp", "Bemerkung")
                .From(queryGemarkungenAbschnitte, Alias)
                .WhereIn("#Auftrag", Ids);
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, Alias);
            auftragQueryBuilder?.AddWhereRecursive(query, Alias);

            // The raw SQL and its bindings come from the same compile, so they must be taken
            // together; reading Select again replaces both.
            SqlResult sqlResult = query.Compile(false);
            this.Parameters = sqlResult.Bindings;
            return sqlResult.RawSql;
        }

        private Query GetAuftragAbschnittGemarkungQuery()
        {
            // Grouping removes duplicates. Example: order 4 has Gemarkungen A and B, both linked
            // to address 9 with type 1 and the same Bemerkung. The query yields the single row (4,
            // 9, 1, Bemerkung) instead of two.
            var queryGemarkung = new Query().Select("#Auftrag", "GBLinkGemarkungAdresse.#Adresse", "#Adresstyp", "GBLinkGemarkungAdresse.Bemerkung");
            queryGemarkung
                .From("GBAuftragGemarkung AS t")
                .Join("GBLinkGemarkungAdresse", "GBLinkGemarkungAdresse.#Gemarkung", "t.#Gemarkung")
                .WhereIn("#Auftrag", Ids)
                .GroupBy("#Auftrag", "GBLinkGemarkungAdresse.#Adresse", "#Adresstyp", "GBLinkGemarkungAdresse.Bemerkung");
            return queryGemarkung;
        }

        public string TableSelect => null;
    }
}
