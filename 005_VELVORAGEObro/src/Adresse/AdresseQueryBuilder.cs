/*
 * Narrows an SQL query to the address ids of the current selection. AddWhere filters the address
 * foreign-key column by those ids. AddWhereRecursive adds rows whose address is a child of a
 * selected one, but only when the selection is recursive. The selection is read through
 * idSelections on each call.
 */
using VELVORA.Core.Data.Queries;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Adresse
{
    public class AdresseQueryBuilder : GEObüro.Auftrag.IAuftragAdresseQueryBuilder
    {
        private readonly Lazy<Contracts.Data.IIdSelections> idSelections;
        public AdresseQueryBuilder(Lazy<Contracts.Data.IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
        }

        public void AddAuftragsJoinAndAbschnittColumns(SqlKata.Query query, string alias = "t")
        {
            throw new NotSupportedException();
        }

        public void AddWhere(SqlKata.Query query, string alias = null)
        {
            string prefix = Alias.Format(alias);
            query.WhereIn(prefix + "#Adresse", idSelections.Value.Ids);
        }

        public void AddWhereRecursive(SqlKata.Query query, string alias = null)
        {
            // A single selection adds nothing here, so AddWhere alone decides the filter.
            if (idSelections.Value.SelectionMode != Core.Contracts.Data.SelectionType.Recursive)
                return;

            string prefix = Alias.Format(alias);
            query.Join("GBAdresse", "GBAdresse.ID", prefix + "#Adresse");
            // The subquery yields the ids of addresses whose parent column holds a selected id,
            // and OrWhereIn adds it as an alternative to the conditions already on the query.
            var subQ = new SqlKata.Query("GBAdresse").WhereIn("#Adresse#übergeordnet", idSelections.Value.Ids)
                .Select("ID");
            query.OrWhereIn(prefix + "#Adresse", subQ);
        }
    }
}
