using System;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;

namespace VELVORA.GEObüro.Vorgangs.Dal
{
    /// <summary>
    /// The cases of the orders or addresses selected in the screen: the screen's query builder
    /// picks them by its column (in the summary view also those of the sections or of the
    /// subordinate addresses), and the money subqueries are narrowed to the same cases.
    /// </summary>
    public class AuftragAdresseVorgangsQuery : VorgangsQuery
    {
        private readonly IAuftragAdresseQueryBuilder auftragAdresseQueryBuilder;

        public AuftragAdresseVorgangsQuery(VorgangsQueryBuilder queryBuilder, IAuftragAdresseQueryBuilder auftragAdresseQueryBuilder, Lazy<IIdSelections> idSelections)
            : base(queryBuilder, idSelections)
        {
            this.auftragAdresseQueryBuilder = auftragAdresseQueryBuilder;
        }

        protected override void AddInnerWhereTo(Query query)
        {
            query.WhereIn("#Vorgang", CreateVorgängeQuery());
        }

        protected override void AddOuterWhereTo(Query query)
        {
            query.WhereIn("t.ID", CreateVorgängeQuery());
        }

        private Query CreateVorgängeQuery()
        {
            var query = new Query("GBVorgang AS v").Select("v.ID");
            auftragAdresseQueryBuilder.AddWhere(query, "v");
            auftragAdresseQueryBuilder.AddWhereRecursive(query, "v");
            return query;
        }
    }
}
