/*
 * Checks that the table name comes from the outer FROM, so the GBRechnung inside the subquery is
 * ignored.
 */
using VELVORA.Core.Data.Queries;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class QueryParserTests
    {
        [Fact]
        public void GetTableNameFromSelect_TakesTheTableOfTheMainFrom()
        {
            Assert.Equal("GBAuftrag", QueryParser.GetTableNameFromSelect("SELECT * FROM GBAuftrag WHERE ID IN (SELECT Auftrag FROM GBRechnung)"));
        }
    }
}
