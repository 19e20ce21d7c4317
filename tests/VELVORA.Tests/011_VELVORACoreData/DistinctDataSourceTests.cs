/*
 * Runs DistinctDataSource over a plain object list whose visible columns include Summe, a column
 * Item has no property for. That column is skipped, so the rows are compared by Ort alone.
 */
using System.Collections.Generic;
using VELVORA.Core.Data;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class DistinctDataSourceTests
    {
        public class Item
        {
            public string Ort { get; set; }
        }

        [Fact]
        public void Distinct_OnAnObjectList_SkipsAVisibleColumnWithoutProperty()
        {
            var a = new Item { Ort = "Stuttgart" };
            var b = new Item { Ort = "Stuttgart" };
            var c = new Item { Ort = "Esslingen" };
            var source = new DistinctDataSource(() => new[] { "Ort", "Summe" }, () => new List<Item> { a, b, c });

            source.Distinct();

            Assert.True(source.IsVisibleRow(c));
            // Exactly one of the two Stuttgart items stays visible; the test does not fix which
            // one.
            Assert.NotEqual(source.IsVisibleRow(a), source.IsVisibleRow(b));
        }
    }
}
