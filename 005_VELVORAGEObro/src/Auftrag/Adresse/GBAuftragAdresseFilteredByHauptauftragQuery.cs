/*
 * Selects the addresses of the Hauptaufträge of the selected Abschnitte instead of those of the
 * selected Aufträge. AddWhere restricts "#Auftrag" to a subquery over GBAuftrag and then adds the
 * builder's recursive condition. Each QueryCreated event adds the Auftrag join and Abschnitt
 * columns on alias "t".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByHauptauftragQuery : BaseGBAuftragAdresseQuery
    {
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;

        public GBAuftragAdresseFilteredByHauptauftragQuery(
            AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
            : base("#Auftrag", idSelections)
        {
            this.auftragQueryBuilder = auftragQueryBuilder;
            QueryCreated += OnQueryCreated;
        }

        private void OnQueryCreated(Query query)
        {
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, "t");
        }

        protected override void AddWhere(Query query)
        {
            var hauptaufträgeQuery = CreateQueryForHauptaufträgeVonAbschnitten();

            // Example: selected IDs 5 and 6, where 5 has a non-null Abschnitt and
            // #Auftrag#Hauptauftrag 2, and 6 has no Abschnitt. The subquery yields only 2, so only
            // addresses of Auftrag 2 remain.
            query.WhereIn("#Auftrag", hauptaufträgeQuery);
            auftragQueryBuilder?.AddWhereRecursive(query, null);
        }

        private Query CreateQueryForHauptaufträgeVonAbschnitten()
        {
            return new Query()
                .Select("#Auftrag#Hauptauftrag")
                .From("GBAuftrag")
                .WhereIn("ID", Ids)
                .WhereNotNull("Abschnitt");
        }
    }
}
