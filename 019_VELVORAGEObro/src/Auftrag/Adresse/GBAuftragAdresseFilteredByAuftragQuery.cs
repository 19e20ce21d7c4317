/*
 * Narrows the base order-address query to the selected orders. AddWhere passes both filters to the
 * query builder with a null alias. A QueryCreated handler adds the order join and section columns
 * for alias "t" whenever the base raises that event with a new query.
 */
using VELVORA.GEObüro.AuftragAdresse.Dal;
using 		VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByAuftragQuery : BaseGBAuftragAdresseQuery
    {
        private readonly IAuftragAdresseQueryBuilder auftragQueryBuilder;

        public GBAuftragAdresseFilteredByAuftragQuery(AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections) : base("#Auftrag", idSelections)
        {
            this.auftragQueryBuilder = auftragQueryBuilder;
            QueryCreated += OnCreateQuery;
        }

        protected override void AddWhere(Query query)
        {
            // A null alias is passed for both calls here, while OnCreateQuery uses "t". So the
            // builder's filters and its join columns are qualified differently.
            auftragQueryBuilder.AddWhere(query, null);
            auftragQueryBuilder.AddWhereRecursive(query, null);
        }

        private void OnCreateQuery(Query query)
        {
            auftragQueryBuilder.AddAuftragsJoinAndAbschnittColumns(query, "t");
        }
    }
}
