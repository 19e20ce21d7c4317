using System.Collections.Generic;
using System.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using Xunit;

namespace VELVORA.Tests.GEObuero.DAL
{
    /// <summary>
    /// A short name for the statistics belongs to one row of one statistics table; the grid that
    /// edits it is bound to the item's properties.
    /// </summary>
    public class StatistikKurznameItemTests
    {
        [Fact]
        public void StatistikKurzname_MeldetGeänderteWerteUndSetztBeiNeuerTabelleDieId()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Tabelle", typeof(string));
            table.Columns.Add("StatistikKurzname", typeof(string));
            var item = new StatistikKurznameItem(table.Rows.Add(7, null, "ALT"));
            var geändert = new HashSet<string>();
            item.PropertyChanged += (_, e) => geändert.Add(e.PropertyName);

            item.StatistikKurzname = "NEU";
            Assert.Equal(new[] { "StatistikKurzname" }, geändert);

            geändert.Clear();
            item.Tabelle = StatistikTabellen.GBAuftragsart;
            Assert.Equal(-1, item.Id);
            Assert.Equal(new[] { "Tabelle", "Id" }, geändert);
        }
    }
}
