/*
 * Adds the Auftrag-related parts of the SQL to SqlKata queries, choosing from the shared
 * IIdSelections which parts apply. Callers pass in a query, and the methods change it in place by
 * adding a join, a column, a GROUP BY or WHERE clauses; none returns a new query to the caller.
 * Selection mode and Ids are read through the Lazy on every call. A change of mode therefore shows
 * up the next time a query is built.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;

namespace VELVORA.GEObüro.Auftrag
{
    public class AuftragAdresseQueryBuilder : IAuftragAdresseQueryBuilder
    {
        /// <summary>
        /// Read only inside the methods, so the selection is first resolved when a query is built,
        /// not when this builder is created.
        /// </summary>
        private readonly Lazy<IIdSelections> idSelections;

        public AuftragAdresseQueryBuilder(Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
        }

        /// <summary>
        /// Detail (selected) mode and Projekt mode add nothing. Only Zusammenfassung (Abschnitt) mode joins GBAuftrag and adds
        /// the Abschnitt column.
        /// </summary>
        public void AddAuftragsJoinAndAbschnittColumns(Query auftragsQuery, string alias = "t")
        {
            if (idSelections.Value.SelectionMode == SelectionType.Detail) return;
            if (idSelections.Value.SelectionMode == SelectionType.Zusammenfassung)
            {
                alias = Alias.Format(alias);
                AddGBAuftragJoin(auftragsQuery, alias);
                AddAbschnittColumn(auftragsQuery);
            }
        }

        public void AddGroupByAbschnitt(Query auftragsQuery)
        {
            // Groups by the same raw expression that AddAbschnittColumn selects, so the selected
            // Abschnitt column stays valid under GROUP BY.
            if (idSelections.Value.SelectionMode != SelectionType.Zusammenfassung) return;
            auftragsQuery.GroupByRaw(AbschnittColumn);
        }

        public void AddWhereRecursive(Query query,  string alias = null)
        {
            if (idSelections.Value.SelectionMode != SelectionType.Zusammenfassung) return;
            alias = Alias.Format(alias);
            AddAbschnitteHauptauftragWhere(query, alias);
        }

        private void AddAbschnitteHauptauftragWhere(Query query, string alias)
        {
            var abschnitteQuery = AbschnitteAndHauptAuftragQuery();
            // OrWhereIn joins this to the query's existing WHERE with OR. Rows of the selected
            // Aufträge are kept and rows of their Abschnitte are added, rather than the result
            // being narrowed.
            query.OrWhereIn(alias + "#Auftrag", abschnitteQuery);
        }

        private void AddGBAuftragJoin(Query query, string alias)
        {
            query.Join("GBAuftrag", "GBAuftrag.ID", alias + "#Auftrag", "=", "inner join");
        }


        /// <summary>
        /// Selects the IDs of GBAuftrag rows that have an Abschnitt and whose #Auftrag#Hauptauftrag
        /// is one of the selected Ids.
        /// </summary>
        private Query AbschnitteAndHauptAuftragQuery()
        {
            return new Query()
                .Select("ID")
                .From("GBAuftrag")
                .WhereNotNull("Abschnitt")
                .WhereIn("#Auftrag#Hauptauftrag", idSelections.Value.Ids);
        }

        private Query AddAbschnittColumn(Query query)
        {
            return query.SelectRaw(AbschnittColumn + " AS Abschnitt");
        }

        /// <summary>
        /// Example: Abschnitt 3 with Abschnittname 'Nord' gives '3 Nord', and with no name it gives
        /// '3 '. With no Abschnitt the concatenation is null, and the outer isnull turns it into
        /// ''.
        /// </summary>
        private string AbschnittColumn => @"isnull(cast ([Abschnitt] as varchar) + ' ' + isnull([Abschnittname],''),'')";

        /// <summary>
        /// Unlike the other public methods, this filter is added in every selection mode.
        /// </summary>
        public void AddWhere(Query query, string alias = null)
        {
            var columnName = Alias.Format(alias) + "#Auftrag";
            query.WhereIn(columnName, idSelections.Value.Ids);
        }
    }
}
