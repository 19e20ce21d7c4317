/*
 * Supplies the joins that link full-text matches on GBVorgangsart to the Auskunft result rows.
 * Each path joins the matched GBVorgangsart rows to the GBVorgang rows that use them. Where
 * needed, it continues to those Vorgänge's GBAdresse or GBAuftrag. Finally it joins the results
 * table of that result type, so only rows already listed there are reached. The overrides add no
 * WHERE and return false for IncludeTopLimit.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.Domain;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
    internal class GBVorgangsartInsert : AuskunftInsert
    {
        protected override string TableName => nameof(GBVorgangsart);
        protected override bool IncludeTopLimit => false;


        public GBVorgangsartInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
            : base(matchedColumnNames, filterJoinGenerator)
        {
        }

        protected override void AddJoinForResultType(AuskunftResultType searchType, Query query)
        {
            // Result types not handled here add no join.
            switch (searchType)
            {
                case AuskunftResultType.Vorgang:
                    AddJoinForSearchVorgang(query);
                    break;
                case AuskunftResultType.Adresse:
                    AddJoinForSearchAdresse(query);
                    break;
                case AuskunftResultType.Auftrag:
                    AddJoinForSearchAuftrag(query);
                    break;
            }
        }

        private void AddJoinForSearchVorgang(Query query)
        {
            var tableResults = GetTableNameResults(AuskunftResultType.Vorgang);

            // Ties each full-text match row to its GBVorgangsart row by ID, so the FTS matches
            // table must already be part of the query. The last inner join, against the results
            // table aliased foundData, keeps only Vorgänge listed for the Vorgang result type.
            query
                .Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"), "inner join")

                .Join(nameof(GBVorgang), $"{nameof(GBVorgang)}.#Vorgangsart", $"{nameof(GBVorgangsart)}.ID", "=", "inner join")

                .Join(tableResults + " AS foundData",
                    j => j.On("foundData.ID", nameof(GBVorgang) + ".ID"),
                    "inner join");
        }

        private void AddJoinForSearchAdresse(Query query)
        {
            var tableResults = GetTableNameResults(AuskunftResultType.Adresse);

            // A GBAdresse is reached through the #Adresse column of a GBVorgang. A Vorgangsart
            // therefore matches an Adresse only through a Vorgang that uses both.
            query
                .Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"), "inner join")

                .Join(nameof(GBVorgang), $"{nameof(GBVorgang)}.#Vorgangsart", $"{nameof(GBVorgangsart)}.ID", "=", "inner join")

                .Join(nameof(GBAdresse), $"{nameof(GBAdresse)}.ID", $"{nameof(GBVorgang)}.#Adresse", "=", "inner join")

                .Join(tableResults + " AS foundData",
                   j => j.On("foundData.ID", nameof(GBAdresse) + ".ID"),
                    "inner join");
        }

        private void AddJoinForSearchAuftrag(Query query)
        {
            var tableResults = GetTableNameResults(AuskunftResultType.Auftrag);

            // Follows the same path as for Vorgang, continued from the Vorgang's #Auftrag to
            // GBAuftrag. Every join is inner, so a matched Vorgangsart with no such Vorgang adds
            // no row.
            query
                .Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"), "inner join")

                .Join(nameof(GBVorgang), $"{nameof(GBVorgang)}.#Vorgangsart", $"{nameof(GBVorgangsart)}.ID", "=", "inner join")

                .Join(nameof(GBAuftrag), j => j.On(nameof(GBAuftrag) + ".ID", $"{nameof(GBVorgang)}.#Auftrag"), "inner join")

                .Join(tableResults + " AS foundData",
                    j => j.On("foundData.ID", nameof(GBAuftrag) + ".ID"),
                    "inner join");
        }

        /// <summary>
        /// Adds nothing, so the rows are restricted only by the joins.
        /// </summary>
        protected override void AddWhereForResultType(AuskunftResultType searchType, Query query)
        {
        }
    }
}
