/*
 * Checks how the query builders assemble SQL text from one shared address query, how conditions
 * are combined, and how a table name is read from a SELECT. Every test compares exact strings, so
 * spacing is part of what is checked, such as the double space after SELECT in the top builder.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class QueryBuilderTests
    {
        /// <summary>
        /// Builds the address query with the given WHERE text. The ordered dictionary fixes the
        /// column order: a null expression gives the bare column, and an expression is aliased, as
        /// in "PLZ + ' ' + Ort AS Ort".
        /// </summary>
        private static DefaultLoaderQuery AdresseQuery(string where) =>
            new DefaultLoaderQuery("GBAdresse", "GBAdresse.ID",
                new OrderedDictionary<string, string> { { "Name", null }, { "Ort", "PLZ + ' ' + Ort" } },
                "LEFT JOIN GBLand ON GBLand.ID=GBAdresse.#Land", where, "Name");

        [Fact]
        public void FilteredQueryBuilder_LimitsToIdFilterInChunksJoinedWithOr()
        {
            // The chunk limits are static and shared by every builder, so the test saves them here
            // and restores them in the finally blocks.
            int chunkSize = FilteredQueryBuilder.IdChunkSize;
            try
            {
                FilteredQueryBuilder.IdChunkSize = 2;
                var builder = new FilteredQueryBuilder(AdresseQuery("aktiv=1"));
                // With a chunk size of 2, the ids 1, 2 and 3 split into (1,2) and (3). Each chunk
                // becomes its own IN clause, and the clauses are joined by OR.
                builder.IDFilter.Add("1,2");
                builder.IDFilter.Add("3");

                Assert.Equal(
                    "SELECT GBAdresse.ID,Name,PLZ + ' ' + Ort AS Ort FROM GBAdresse WITH (NOLOCK) LEFT JOIN GBLand ON GBLand.ID=GBAdresse.#Land"
                    + " WHERE ((aktiv=1) AND (GBAdresse.ID IN (1,2) OR GBAdresse.ID IN (3))) ORDER BY Name",
                    builder.GetSelectCommand());

                // A chunk size of 1 turns the three ids into three chunks, one more than the
                // MaxIdChunks of 2, so building must throw.
                FilteredQueryBuilder.IdChunkSize = 1;
                int maxChunks = FilteredQueryBuilder.MaxIdChunks;
                FilteredQueryBuilder.MaxIdChunks = 2;
                try
                {
                    Assert.Throws<TooManyIdChunksException>(() => builder.GetSelectCommand());
                }
                finally
                {
                    FilteredQueryBuilder.MaxIdChunks = maxChunks;
                }
            }
            finally
            {
                FilteredQueryBuilder.IdChunkSize = chunkSize;
            }
        }

        [Theory]
        [InlineData(50, "aktiv=1", "SELECT TOP 50  GBAdresse.ID,Name,PLZ + ' ' + Ort AS Ort FROM GBAdresse WITH (NOLOCK) LEFT JOIN GBLand ON GBLand.ID=GBAdresse.#Land WHERE aktiv=1 ORDER BY Name")]
        [InlineData(null, "", "SELECT  GBAdresse.ID,Name,PLZ + ' ' + Ort AS Ort FROM GBAdresse WITH (NOLOCK) LEFT JOIN GBLand ON GBLand.ID=GBAdresse.#Land ORDER BY Name")]
        public void TopQueryBuilder_AddsTopAndWhereOnlyWhenGiven(int? top, string where, string expected)
        {
            Assert.Equal(expected, new TopQueryBuilder(AdresseQuery(where), top).GetSelectCommand());
        }

        [Fact]
        public void ConditionBuilder_WrapsTheInitialConditionAndSkipsEmptyOnes()
        {
            var builder = new ConditionBuilder("a=1 OR b=2");
            builder.AddBedingung("");
            builder.AddBedingung("c=3");

            Assert.Equal("((a=1 OR b=2) AND c=3)", builder.ToConditionWithAND());
            Assert.Equal("((a=1 OR b=2) OR c=3)", builder.ToConditionWithOR());
            Assert.Equal("", new ConditionBuilder().ToConditionWithAND());
        }

        [Theory]
        [InlineData("select * from [dbo.Kunde] where x=1", "dbo.Kunde")]
        [InlineData("select 1", null)]
        public void QueryParser_ReadsTheTableName(string select, string expected)
        {
            Assert.Equal(expected, QueryParser.GetTableNameFromSelect(select));
        }
    }
}
