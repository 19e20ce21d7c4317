/*
 * Builds the SQL for the addresses linked to the Gemarkungen of the selected Aufträge. An inner
 * query joins GBAuftragGemarkung to GBLinkGemarkungAdresse and groups by all of its selected
 * columns. An outer query over alias "z" repeats the ID filter and gets the builder's Auftrag
 * join, Abschnitt columns and recursive condition. Reading Select compiles the whole query and, as
 * a side effect, replaces Parameters with its bindings.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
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

        public GBAuftragAdresseGemarkungQuery(
              AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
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
            // Grouping by every selected column collapses duplicates. For example, an address
            // linked to two Gemarkungen of the same Auftrag, with the same Adresstyp and
            // Bemerkung, appears only once.
            Query innerQuery = new Query()
                .Select(
                "#Auftrag",
                "GBLinkGemarkungAdresse.#Adresse",
                "#Adresstyp",
                "GBLinkGemarkungAdresse.Bemerkung"
                )
                .From("GBAuftragGemarkung AS t")
                .Join("GBLinkGemarkungAdresse", "GBLinkGemarkungAdresse.#Gemarkung", "t.#Gemarkung")
                .WhereIn("#Auftrag", Ids)
                .GroupBy(
                "#Auftrag",
                "GBLinkGemarkungAdresse.#Adresse",
                "#Adresstyp",
                "GBLinkGemarkungAdresse.Bemerkung"
                );

            var query = new Query()
                .Select(
                    "#Auftrag",
                    "#Adresse",
                    "#Adresstyp",
                    "Bemerkung"
                )
                .From(innerQuery, Alias)
                .WhereIn("#Auftrag", Ids);
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, Alias);
            auftragQueryBuilder?.AddWhereRecursive(query, Alias);

            var queryCompilationResult = query.Compile();
            // Parameters holds the bindings of the most recently compiled query only, so read it
            // after Select for the two to match.
            Parameters = queryCompilationResult.Bindings;
            return queryCompilationResult.RawSql;
        }

        public string TableSelect => null;
    }
}
