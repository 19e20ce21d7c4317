/*
 * Builds the combined address list for the selected Aufträge as one SQL statement. The factory's
 * query is created with an action that adds the builder's where and recursive conditions. It is
 * united with the Gemarkung-linked addresses and, in AuftragInklHauptauftrag mode, with the
 * addresses of the Hauptaufträge of selected Abschnitte. An outer query groups the union per
 * address and Auftrag. Reading Select compiles it and refreshes Parameters with the bindings.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using PropertyChanged;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    /// <summary>
    /// The PropertyChanged weaver attribute makes property setters raise PropertyChanged, including
    /// the assignment to Parameters inside GetSelect.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class MasterAuftragAdresseFilteredByAuftragQuery : ISelectQuery
    {
        private const string Alias = "z";
        private readonly GBAuftragAdresseQueryFactory auftragAdresseQueryBuilder;
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
        private readonly Lazy<IIdSelections> idSelections;

        public MasterAuftragAdresseFilteredByAuftragQuery(GBAuftragAdresseQueryFactory auftragAdresseQueryBuilder, AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            this.auftragAdresseQueryBuilder = auftragAdresseQueryBuilder;
            this.auftragQueryBuilder = auftragQueryBuilder;
        }

        public SelectionType SelectionMode => idSelections.Value.SelectionMode;

        public int[] Ids => idSelections?.Value.Ids;

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        public string TableSelect => null;

        private bool IsMultiSelect()
        {
            // A null Ids counts as a single selection, since the lifted comparison null > 1 is
            // false.
            return Ids?.Length > 1;
        }

        private string GetSelect()
        {
            Action<Query> action = q =>
            {
                auftragQueryBuilder.AddWhere(q);
                auftragQueryBuilder.AddWhereRecursive(q);
            };
            var query = auftragAdresseQueryBuilder.CreateQuery(action);
            UnionGemarkungsAdressen(query);

            if (SelectionMode == SelectionType.AuftragInklHauptauftrag)
            {
                UnionHauptauftragsAdressen(query);
            }

            // The union branches supply NULL for #Adresse#Vertreter, and Max ignores NULLs. A
            // non-null Vertreter from the factory's branch is therefore kept for each address and
            // Auftrag.
            var outerQuery = new Query()
                .Select("z.#Adresse")
                .Select("z.#Auftrag")
                .SelectRaw($"Max(z.#Adresse#Vertreter) AS #Adresse#Vertreter")
                .From(query, Alias)
                .GroupBy("z.#Adresse", "z.#Auftrag");
            auftragQueryBuilder.AddAuftragsJoinAndAbschnittColumns(outerQuery, Alias);
            auftragQueryBuilder.AddGroupByAbschnitt(outerQuery);

            var queryCompilationResult = outerQuery.Compile();
            Parameters = queryCompilationResult.Bindings;
            return queryCompilationResult.RawSql;
        }

        private void UnionGemarkungsAdressen(Query query)
        {
            var unionQuery = CreateGemarkungsAdressenQuery();
            auftragQueryBuilder?.AddWhereRecursive(unionQuery);
            // Union with false emits UNION rather than UNION ALL, so rows identical across the
            // branches appear once.
            query.Union(unionQuery, false);
        }

        private void UnionHauptauftragsAdressen(Query query)
        {
            var unionQuery = CreateHauptauftragsAdressenQuery();
            auftragQueryBuilder?.AddWhereRecursive(unionQuery);
            query.Union(unionQuery, false);
        }

        private Query CreateHauptauftragsAdressenQuery()
        {
            var hauptauftrageAbschnitte = new Query()
                .Select("#Auftrag#Hauptauftrag")
                .From("GBAuftrag")
                .WhereIn("ID", Ids)
                .WhereNotNull("Abschnitt");

            var query = new Query();
            // With one selected ID, the Hauptauftrag's addresses are relabelled with that ID. For
            // example, Abschnitt 5 of Hauptauftrag 2 shows Auftrag 2's addresses under Auftrag 5.
            // With several IDs, each row keeps the Hauptauftrag's own ID. The single-ID branch
            // reads Ids[0], so it expects at least one selected ID.
            if (IsMultiSelect())
            {
                query.Select("t.#Auftrag");
            }
            else
            {
                query.SelectRaw($"{Ids[0]} #Auftrag");
            }

            query.Select("t.#Adresse")
                .SelectRaw("NULL AS #Adresse#Vertreter")
                .From("GBAuftragAdresse AS t")
                .WhereIn($"#Auftrag", hauptauftrageAbschnitte);
            return query;
        }

        private Query CreateGemarkungsAdressenQuery()
        {
            return new Query()
                .Select(
                        "t.#Auftrag",
                        "GBLinkGemarkungAdresse.#Adresse"
                    )
                .SelectRaw("NULL AS #Adresse#Vertreter")
                .From("GBAuftragGemarkung AS t")
                .Join("GBLinkGemarkungAdresse", "GBLinkGemarkungAdresse.#Gemarkung", "t.#Gemarkung")
                .WhereIn("#Auftrag", Ids)
                .GroupBy(
                        "#Auftrag",
                        "GBLinkGemarkungAdresse.#Adresse",
                        "GBLinkGemarkungAdresse.#Adresstyp"
                    );
        }
    }
}
