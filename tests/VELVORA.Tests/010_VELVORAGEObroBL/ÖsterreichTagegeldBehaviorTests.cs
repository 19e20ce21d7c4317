/*
 * Checks that Init(null) detaches the behaviour from the table it watched before. With the
 * automatic allowance active, adding a line of 8 outside hours to the old table afterwards must
 * raise no SetSteuerfrei.
 */
using System.Collections.Generic;
using System.Data;
using VELVORA.GEObüro.BL.Behaviors;
using VELVORA.GEObüro.Contracts.Tagebuch;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    public class ÖsterreichTagegeldBehaviorTests
    {
        [Fact]
        public void Init_OhneTabelle_BerechnetBeiÄnderungDerAltenTabelleNichtMehr()
        {
            var parameter = Fake<ITagegeldAutomatikParameter>.Of(("IsTagegeldAutomatikAktiv", true));
            var behavior = new ÖsterreichTagegeldBehavior(parameter, () => new List<int>());
            var table = new DataTable();
            table.Columns.Add("_Ist#Dauer", typeof(float));
            table.Columns.Add("#Tätigkeitsart", typeof(int));
            table.Columns.Add("außerorts", typeof(bool));
            behavior.Init(table);
            behavior.Init(null);

            var steuerfrei = new List<decimal?>();
            // The handler is attached only after both Init calls, so any value collected here
            // could only come from the old table's new row.
            behavior.SetSteuerfrei += steuerfrei.Add;
            table.Rows.Add(8f, 6, true);

            Assert.Empty(steuerfrei);
        }
    }
}
