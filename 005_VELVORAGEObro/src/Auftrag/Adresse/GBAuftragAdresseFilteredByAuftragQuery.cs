/*
 * Adapts BaseGBAuftragAdresseQuery to the "#Auftrag" column. Its where clause is handed to the
 * shared builder's AddWhere and then AddWhereRecursive, both with a null alias. Every QueryCreated
 * event raised by the base adds the builder's Auftrag join and Abschnitt columns under alias "t".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using SqlKata;
using System;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByAuftragQuery : BaseGBAuftragAdresseQuery
    {
        private readonly IAuftragAdresseQueryBuilder auftragQueryBuilder;

        public GBAuftragAdresseFilteredByAuftragQuery(AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<Contracts.Data.IIdSelections> idSelections)
            : base("#Auftrag", idSelections)
        {
            this.auftragQueryBuilder = auftragQueryBuilder;
            QueryCreated += OnCreateQuery;
        }

        protected override void AddWhere(Query query)
        {
            auftragQueryBuilder.AddWhere(query, null);
            auftragQueryBuilder.AddWhereRecursive(query, null);
        }

        private void OnCreateQuery(Query query)
        {
            auftragQueryBuilder.AddAuftragsJoinAndAbschnittColumns(query, "t");
        }
    }
}
