/*
 * Tests two allowance calculators. The tariff calculator is reached by reflection through its
 * non-public CalcTagegeld. It reads formulas of hour:amount steps and returns the tax-free part
 * and the taxable remainder for a trip between two times. The hourly calculator sums the outside
 * hours of a day's lines from a DataTable into tax-free and taxable amounts. Both use one
 * parameter fake with an 8 h minimum for multi-day trips and rates of 2.5 tax-free and 1 taxable
 * per hour.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagegeldtarif;
using Xunit;
using Stundensatz = VELVORA.GEObüro.Tagegelder.TagegeldCalculator;
using Tarif = VELVORA.GEObüro.DAL.Tagegeldtarif.TagegeldCalculator;

namespace VELVORA.Tests.GEObueroBL
{
    public class TagegeldTests
    {
        private static ITagegeldAutomatikParameter Parameter() => Fake<ITagegeldAutomatikParameter>.Of(
            ("MinStundenMehrtägigesTageGeld", 8f),
            ("TagegeldJeStdSteuerfrei", (decimal?)2.5m),
            ("TagegeldJeStdSteuerpflichtig", (decimal?)1m));

        /// <summary>The trip allowance from the employee's tariff and the tax-free tariff 1.</summary>
        private static (decimal? frei, decimal? pflichtig) Reise(string abfahrt, string rückkehr, string formel, string freiFormel, IUserCommunicator user = null)
        {
            // The formulas are handed to CalcTagegeld directly, and the user is passed as a
            // delegate so that tests without a user can pass null.
            var calculator = new Tarif(new TagegeldtarifRepository(null), Parameter(), () => user);
            // CalcTagegeld is found by its exact (DateTime, DateTime, string, string) signature.
            // If that signature changes, GetMethod returns null and every Reise call fails at
            // Invoke.
            var calc = typeof(Tarif).GetMethod("CalcTagegeld", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(DateTime), typeof(DateTime), typeof(string), typeof(string) }, null);
            // Invoke returns the tuple boxed, and the cast unboxes it into the pair of nullable
            // decimals.
            var result = ((decimal?, decimal?))calc.Invoke(calculator, new object[] { DateTime.Parse(abfahrt), DateTime.Parse(rückkehr), formel, freiFormel });
            return result;
        }

        [Theory]
        [InlineData("07:00", "17:00", "0:0 8:14 24:28", "0:0 8:12 24:24", 12, 2)]   // 10 h: step 8
        [InlineData("00:00", "23:59", "0:0 8:14 24:28", "0:0 8:12 24:24", 24, 4)]   // rounded to a full day
        [InlineData("20:00", "23:59", "0:0 8:14 24:28", "0:0 8:12 24:24", 12, 2)]   // first day of a longer trip: 8 h at least
        [InlineData("20:00", "23:00", "0:0 8:14 24:28", "0:0 8:12 24:24", 0, 0)]    // a short single day
        [InlineData("08:00", "18:00", "0:*1.5", "0:*1", 10, 5)]                     // '*' is a rate per hour
        [InlineData("08:00", "16:00", "0:0 8:14", "0:0 8:12", 12, 2)]               // the step is reached at 8 h
        [InlineData("08:00", "16:00", "0:0 >8:14", "0:0 >8:12", 0, 0)]              // '>' needs more than 8 h
        public void Reise_TeiltTagegeldInSteuerfreiUndSteuerpflichtig(string abfahrt, string rückkehr, string formel, string freiFormel, double frei, double pflichtig)
        {
            var (steuerfrei, steuerpflichtig) = Reise(abfahrt, rückkehr, formel, freiFormel);

            Assert.Equal((decimal)frei, steuerfrei);
            Assert.Equal((decimal)pflichtig, steuerpflichtig);
        }

        [Fact]
        public void Reise_OhneOderMitFalschemTarif_GibtKeinTagegeld()
        {
            var user = Fake<IUserCommunicator>.Of(out var fake);

            // Without an employee formula the result is (null, null) and the user is not told. A
            // step written with '-' instead of ':' also gives (null, null), but reports an Error.
            Assert.Equal((null, null), Reise("07:00", "17:00", null, "0:0 8:12"));
            Assert.Empty(fake.Calls);
            Assert.Equal((null, null), Reise("07:00", "17:00", "0:0 8-14", "0:0 8:12", user));
            Assert.Contains("Error", fake.Calls);
        }

        [Fact]
        public void Reise_MitUnlesbaremBetragImTarif_ZeigtDenTariffehler()
        {
            var user = Fake<IUserCommunicator>.Of(out var fake);

            Assert.Equal((null, null), Reise("07:00", "17:00", "0:0 8:14x", "0:0 8:12", user));
            Assert.Contains("Error", fake.Calls);
        }

        /// <summary>
        /// Each line starts where the previous one ended, so consecutive outside lines form one
        /// uninterrupted run.
        /// </summary>
        private static DataTable Tagezeilen(params (float stunden, bool außerorts, int tätigkeitsart)[] zeilen)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Start_Uhrzeit", typeof(DateTime));
            table.Columns.Add("#Tätigkeitsart", typeof(int));
            table.Columns.Add("_Ist#Dauer", typeof(float));
            table.Columns.Add("außerorts", typeof(bool));
            var start = new DateTime(2024, 3, 4, 6, 0, 0);
            for (int i = 0; i < zeilen.Length; i++)
            {
                table.Rows.Add(i + 1, start, zeilen[i].tätigkeitsart, zeilen[i].stunden, zeilen[i].außerorts);
                start = start.AddHours(zeilen[i].stunden);
            }
            return table;
        }

        /// <summary>
        /// Worked numbers at 2.5 tax-free and 1 taxable per hour. For the first case, 4.25 h rounds
        /// up to 5, and 5 × 2.5 = 12.5. For the last case, 14 h is capped at 12 tax-free hours: 12
        /// × 2.5 = 30, and the remaining 2 h are taxable at 1 each.
        /// </summary>
        public static IEnumerable<object[]> Stundensätze => new[]
        {
            // more than 3 h outside in one run are tax-free, hours begun count in full (4.25 -> 5)
            new object[] { Tagezeilen((2f, true, 7), (2.25f, true, 7)), 12.5m, 0m },
            // up to 3 h stay taxable
            new object[] { Tagezeilen((3f, true, 7)), 0m, 3m },
            // an inside activity ends the run
            new object[] { Tagezeilen((2f, true, 7), (1f, false, 2), (2f, true, 7)), 0m, 4m },
            // not außerorts: taxable
            new object[] { Tagezeilen((5f, false, 7)), 0m, 5m },
            // at most 12 h are tax-free
            new object[] { Tagezeilen((14f, true, 7)), 30m, 2m },
        };

        [Theory]
        [MemberData(nameof(Stundensätze))]
        public void Stundensatz_ÖsterreichischeTagegelderAusDenAußenstunden(DataTable tagezeilen, decimal steuerfrei, decimal steuerpflichtig)
        {
            var calculator = new Stundensatz(Parameter());

            // The activity types are passed as the list {7}. In the third case the type-2 inside
            // line adds to neither amount, leaving two short runs of 2 h each, 4 taxable in all.
            calculator.Calculate(tagezeilen, new List<int> { 7 });

            Assert.Equal(steuerfrei, calculator.Steuerfrei);
            Assert.Equal(steuerpflichtig, calculator.Steuerpflichtig);
        }
    }
}
