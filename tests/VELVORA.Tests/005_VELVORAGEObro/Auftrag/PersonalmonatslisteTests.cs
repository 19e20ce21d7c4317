/*
 * Tests how the staff month list carries an employee's balances forward. Personal builds the
 * period's sums and Salden the stored balances, both for ID 1. CalculateSalden then updates the
 * balance row in place, and the asserts read it back. The later tests cover the prorated deduction
 * of paid overtime, the vacation carry-over at the year change, the one-month evaluation period
 * and the diary overview's hour count.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Personalmonatsliste.BL;
using VELVORA.GEObüro.Personalmonatsliste.DAL;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The staff month list adds the sums of an employee's diary lines in the evaluated period
    /// (the personnel row) to the employee's stored balances (the balance row).
    /// </summary>
    public class PersonalmonatslisteTests
    {
        /// <summary>
        /// The period's end is passed exclusive (the day after its last day) and stored in
        /// _AusgewertetBis. A null overtime allowance is stored as DBNull.
        /// </summary>
        private static DataTable Personal(string ausgewertetBisExklusiv, double urlaubstage, double sonderurlaub, double krankheit, double plusMinus, double? überstundenInklusive)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            foreach (var name in new[] { "Urlaubstage", "Sonderurlaub", "Krankheit", "+/-", "_Überstunden_inklusive" })
                table.Columns.Add(name, typeof(double));
            table.Columns.Add("_AusgewertetBis", typeof(DateTime));
            table.Rows.Add(1, urlaubstage, sonderurlaub, krankheit, plusMinus, (object)überstundenInklusive ?? DBNull.Value, DateTime.Parse(ausgewertetBisExklusiv));
            // A primary key on ID, matching the ID 1 of the balance row that Salden adds.
            table.PrimaryKey = new[] { table.Columns["ID"] };
            return table;
        }

        /// <summary>
        /// Fills the repository's own DataTable, so CalculateSalden changes the returned row.
        /// _Urlaubstage is 30, and the year-change test expects it as the new year's vacation days.
        /// </summary>
        private static DataRow Salden(PersonalmonatslisteSaldenRepository repository, string ausgewertetBis, double urlaubAlt, double urlaubAkt, double sonderurlaub, double krank, double überstunden)
        {
            var table = repository.DataTable;
            table.Columns.Add("ID", typeof(int));
            foreach (var name in new[] { "Urlaub_Alt", "Urlaub_Akt", "Sonderurlaub", "Krank", "Überstundensaldo", "_Urlaubstage" })
                table.Columns.Add(name, typeof(double));
            table.Columns.Add("ausgewertet_bis", typeof(DateTime));
            table.Columns.Add("_Firmeneintritt", typeof(DateTime));
            return table.Rows.Add(1, urlaubAlt, urlaubAkt, sonderurlaub, krank, überstunden, 30.0, DateTime.Parse(ausgewertetBis), new DateTime(2015, 4, 1));
        }

        /// <summary>
        /// The repository gets a null first argument; every row it works on is added here by hand.
        /// </summary>
        private static PersonalmonatslisteSaldenRepository Repository() =>
            new PersonalmonatslisteSaldenRepository(null, new PersonalmonatslisteSaldenQuery(Fake<IFirmaSelection>.Of(), () => true, () => 1));

        [Fact]
        public void Personalmonatsliste_AddiertDenMonatZuDenSalden()
        {
            var repository = Repository();
            var salden = Salden(repository, "2024-02-29", urlaubAlt: 2, urlaubAkt: 30, sonderurlaub: 0, krank: 8, überstunden: 10);

            // Traced: overtime 10 + 12.5 = 22.5, sick 8 + 16 = 24, special leave 0 + 8 = 8.
            repository.CalculateSalden(Personal("2024-04-01", urlaubstage: 3, sonderurlaub: 8, krankheit: 16, plusMinus: 12.5, überstundenInklusive: null));

            Assert.Equal(22.5, salden["Überstundensaldo"]);
            Assert.Equal(24.0, salden["Krank"]);
            Assert.Equal(8.0, salden["Sonderurlaub"]);
            // the vacation taken comes off last year's days first
            Assert.Equal(0.0, salden["Urlaub_Alt"]);
            // 3 days taken: 2 come off Urlaub_Alt, the third takes Urlaub_Akt from 30 to 29.
            Assert.Equal(29.0, salden["Urlaub_Akt"]);
            // The exclusive end 2024-04-01 is stored as the last evaluated day, 2024-03-31.
            Assert.Equal(new DateTime(2024, 3, 31), salden["ausgewertet_bis"]);
        }

        /// <summary>
        /// The allowance of 10 comes off per evaluated month. Row 1 covers February: 20 - 10 = 10.
        /// Row 2 covers two months: 25 - 2 x 10 = 5. Row 3 gives 8 - 10, which stops at 0.
        /// </summary>
        [Theory]
        [InlineData("2024-01-31", "2024-03-01", 20, 10)]   // month ends: one whole month
        [InlineData("2024-01-15", "2024-03-16", 25, 5)]    // two months
        [InlineData("2024-01-31", "2024-03-01", 8, 0)]     // never below zero
        [InlineData("2024-01-31", "2024-03-01", -5, -5)]   // a deficit stays
        public void Personalmonatsliste_ZiehtBezahlteÜberstundenAnteiligAb(string ausgewertetBis, string neuAusgewertetBisExklusiv, double plusMinus, double saldo)
        {
            var repository = Repository();
            var salden = Salden(repository, ausgewertetBis, 0, 30, 0, 0, 0);

            repository.CalculateSalden(Personal(neuAusgewertetBisExklusiv, 0, 0, 0, plusMinus, überstundenInklusive: 10));

            // Compared to 6 decimal places because prorating yields fractional doubles.
            Assert.Equal(saldo, (double)salden["Überstundensaldo"], 6);
        }

        /// <summary>
        /// The period is January 2024, after a balance evaluated to the last day of 2023. Row 1: 2
        /// + 5 - 1 = 6 old days. Row 2: 30 - 3 - 1 = 26 new days.
        /// </summary>
        [Theory]
        [InlineData(2, 5, 6, 30)]    // both become last year's days (less the day taken), 30 new days
        [InlineData(0, -3, 0, 26)]   // days taken ahead come off the new year's days
        public void Personalmonatsliste_ÜbertragtBeimJahreswechselDenUrlaub(double urlaubAlt, double urlaubAkt, double alt, double akt)
        {
            var repository = Repository();
            var salden = Salden(repository, "2023-12-31", urlaubAlt, urlaubAkt, sonderurlaub: 16, krank: 40, überstunden: 0);

            repository.CalculateSalden(Personal("2024-02-01", urlaubstage: 1, sonderurlaub: 0, krankheit: 8, plusMinus: 0, überstundenInklusive: null));

            Assert.Equal(alt, salden["Urlaub_Alt"]);
            Assert.Equal(akt, salden["Urlaub_Akt"]);
            // Sick days and special leave restart with the new year: 40 becomes January's 8, and
            // 16 becomes 0.
            Assert.Equal(8.0, salden["Krank"]);
            Assert.Equal(0.0, salden["Sonderurlaub"]);
        }

        /// <summary>
        /// Row 2 maps month end to month end, and row 3 keeps the day's distance from the month
        /// end: 30 January is one day before it, so 27 February is too.
        /// </summary>
        [Theory]
        [InlineData("2024-01-15", "2024-02-15")]   // months of unequal length: the same day
        [InlineData("2023-01-31", "2023-02-28")]   // month end to month end
        [InlineData("2023-01-30", "2023-02-27")]   // a day before month end
        [InlineData("2024-07-31", "2024-08-31")]   // months of equal length
        public void Personalmonatsliste_EndetDenAuswertungszeitraumNachEinemMonat(string start, string ende)
        {
            Assert.Equal(DateTime.Parse(ende), AuswertungsDatumCalculator.GetLetztenTagDesAuswertungszeitraums(DateTime.Parse(start)));
        }

        /// <summary>
        /// The diary overview (GBTagebuchübersicht) keeps a file of missing hours by the hours of
        /// each day; the day's lines come repeated once per district of their order.
        /// </summary>
        [Fact]
        public void Tagebuchübersicht_ZähltJedeZeileEinesTagesEinmal()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("#Mitarbeiter", typeof(int));
            table.Columns.Add("Datum", typeof(DateTime));
            table.Columns.Add("_Ist#Dauer", typeof(float));
            var tag = new DateTime(2024, 3, 4);
            table.Rows.Add(1, 7, tag, 3f);
            table.Rows.Add(2, 7, tag, 5f);
            // A repeat of line ID 2, as the query returns it once per district.
            table.Rows.Add(2, 7, tag, 5f);
            table.Rows.Add(3, 8, tag, 4f);
            var übersicht = (GBTagebuchübersicht)FormatterServices.GetUninitializedObject(typeof(GBTagebuchübersicht));
            GC.SuppressFinalize(übersicht);

            var stunden = typeof(GBTagebuchübersicht).GetMethod("GetIstStundenForDate", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(übersicht, new object[] { table.Select(), 7, tag });

            // Only employee 7 counts, with ID 2 once: 3 + 5 = 8.
            Assert.Equal(8.0, stunden);
        }
    }
}
