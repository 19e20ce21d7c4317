/*
 * Builds a one-row table with the four date columns and a Status column, then lets the manager set
 * the status. Both the status read back and the number stored in the row are checked.
 */
using System;
using System.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Vorgangs;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The status a Vorgang row gets from its dates; the numbers are stored in the Status column
    /// and must agree with the status the database computes.
    /// </summary>
    public class VorgangsManagerTests
    {
        [Theory]
        [InlineData(false, true, false, null, VorgangsStatus.geplant)]
        [InlineData(true, false, false, null, VorgangsStatus.einfach)]
        [InlineData(true, false, false, -1, VorgangsStatus.überschritten)]
        [InlineData(true, false, false, 1, VorgangsStatus.wartet)]
        [InlineData(true, true, true, -1, VorgangsStatus.geschlossen)]
        public void TheStatusFollowsPlanStartEndAndDeadline(bool datum, bool geplant, bool ende, int? fristInTagen, VorgangsStatus expected)
        {
            var table = new DataTable();
            foreach (var column in new[] { "Datum", "Geplant", "Ende", "Frist" })
                table.Columns.Add(column, typeof(DateTime));
            table.Columns.Add("Status", typeof(int));
            // Each flag puts today into its column or leaves it DBNull. The deadline is today
            // shifted by the given days, so -1 lies in the past and 1 in the future; an end date
            // wins even over the past deadline.
            var row = table.Rows.Add(datum ? DateTime.Today : (object)DBNull.Value, geplant ? DateTime.Today : (object)DBNull.Value,
                ende ? DateTime.Today : (object)DBNull.Value, fristInTagen.HasValue ? DateTime.Today.AddDays(fristInTagen.Value) : (object)DBNull.Value);

            // Both constructor arguments are null, since SetStatus and GetStatusFrom work on the
            // row alone here.
            var manager = new VorgangsManager(null, null);
            manager.SetStatus(row);

            Assert.Equal(expected, manager.GetStatusFrom(row));
            Assert.Equal((int)expected, row["Status"]);
        }
    }
}
