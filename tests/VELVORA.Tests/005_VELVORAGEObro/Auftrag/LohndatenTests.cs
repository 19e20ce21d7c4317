using System;
using System.Data;
using VELVORA.GEObüro.Lohndaten.DAL;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The wage data of the month go to the payroll program as fixed-width LO_IMP lines: personnel
    /// number, period, wage number, then the unit and amount fields.
    /// </summary>
    public class LohndatenTests
    {
        private const string Ende = "                    +00000000.000                              ";

        [Theory]
        [InlineData(1, 7.5, "04999+00000007.500+00000000.00+00000000.00")]     // hours, a unit
        [InlineData(1, -2.25, "04999-00000002.250+00000000.00+00000000.00")]
        [InlineData(3, 1234.5, "05100+00000000.000+00000000.00+00001234.50")]  // pay, an amount
        [InlineData(10, 2, "00052+00000002.000+00000000.00+00000000.00")]      // number of Christmas bonuses
        public void Lohndaten_SchreibtJeMitarbeiterEineLoImpZeile(int lohnart, double menge, string lohnblock)
        {
            var repository = new LohndatenRepository(null, new LohndatenQuery());
            var table = repository.DataTable;
            table.Columns.Add("#Mitarbeiter", typeof(int));
            table.Columns.Add("PersonalNr", typeof(int));
            table.Columns.Add("Datum", typeof(DateTime));
            table.Columns.Add("_LohnartID", typeof(int));
            table.Columns.Add("Menge", typeof(object));
            table.Rows.Add(DBNull.Value, DBNull.Value, new DateTime(2024, 3, 15), 13, "03/2024");
            table.Rows.Add(4, 42, new DateTime(2024, 3, 15), lohnart, lohnart == 3 ? (object)(decimal)menge : menge);

            Assert.Equal(new[] { "000042" + "20240301" + "20240301" + lohnblock + Ende }, repository.GetLoImpLines());
        }

        [Fact]
        public void Lohndaten_EineLohnartOhneLoImpNummerWirdÜbersprungen()
        {
            var repository = new LohndatenRepository(null, new LohndatenQuery());
            var table = repository.DataTable;
            table.Columns.Add("#Mitarbeiter", typeof(int));
            table.Columns.Add("PersonalNr", typeof(int));
            table.Columns.Add("Datum", typeof(DateTime));
            table.Columns.Add("_LohnartID", typeof(int));
            table.Columns.Add("Menge", typeof(object));
            // Wage type 17, as LohnExport adds one for a bonus, has no LO_IMP number.
            table.Rows.Add(4, 42, new DateTime(2024, 3, 15), 17, 25m);
            table.Rows.Add(4, 42, new DateTime(2024, 3, 15), 1, 7.5);

            Assert.Equal(new[] { "000042" + "20240301" + "20240301" + "04999+00000007.500+00000000.00+00000000.00" + Ende }, repository.GetLoImpLines());
        }
    }
}
