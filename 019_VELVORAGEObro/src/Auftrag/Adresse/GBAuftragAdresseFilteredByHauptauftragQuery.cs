/*
 * Selects order addresses for the main orders of the selected orders that are sections. AddWhere
 * limits "#Auftrag" to a subquery over GBAuftrag, then lets the builder add its recursive filter.
 * A QueryCreated handler adds the join and section columns for alias "t".
 */
using VELVORA.GEObüro.AuftragAdresse.Dal;
using 		VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByHauptauftragQuery : BaseGBAuftragAdresseQuery
    {
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;

        public GBAuftragAdresseFilteredByHauptauftragQuery(AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections) : base("#Auftrag", idSelections)
        {
            this.auftragQueryBuilder = auftragQueryBuilder;
            QueryCreated += OnQueryCreated;
        }

        private void OnQueryCreated(Query obj)
        {
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(obj, "t");
        }

        protected override void AddWhere(Query query)
        {
            Query queryForHauptaufträgeVonAbschnitten = CreateQueryForHauptaufträgeVonAbschnitten();

            query.WhereIn("#Auftrag", queryForHauptaufträgeVonAbschnitten);
            // Both builder calls use ?., so a null builder leaves only the subquery filter and no
            // join columns.
            auftragQueryBuilder?.AddWhereRecursive(query, null);
        }

        private Query CreateQueryForHauptaufträgeVonAbschnitten()
        {
            // Example: take Ids {5, 7}. Order 5 has Abschnitt set and main order 2, and order 7
            // has Abschnitt null. The subquery then yields {2}. Selected orders without Abschnitt
            // add nothing, so a selection with no sections matches no rows.
            var queryForHauptaufträgeVonAbschnitten = new Query().Select("#Auftrag#Hauptauftrag");
            queryForHauptaufträgeVonAbschnitten
                .From("GBAuftrag")
                .WhereIn("ID", Ids)
                .WhereNotNull("Abschnitt");

            return queryForHauptaufträgeVonAbschnitten;
        }
    }
}
