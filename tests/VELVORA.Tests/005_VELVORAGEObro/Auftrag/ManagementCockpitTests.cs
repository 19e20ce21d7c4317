/*
 * These tests drive the cockpit's ÜbersichtController over a fake data context. The context logs
 * every select after the company filter converter has rewritten it, and it answers value queries
 * by matching text in that SQL. A stub company selection holds the current company id and raises
 * its change event when switched; the second test expects the controller to load again on that
 * event. The date range is pinned to the previous month of a fixed today, so every period query
 * must span March 2024. A theory checks the join the filter inserts for each kind of table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit;
using VELVORA.GEObüro.ManagementCockpit.IO;
using VELVORA.GEObüro.ManagementCockpit.Models;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The cockpit's overview figures, each a query over the chosen period, restricted to the
    /// chosen company as the program's FirmaContext restricts it; the database answers with
    /// given values.
    /// </summary>
    public class ManagementCockpitTests
    {
        private class Firmenauswahl : IFirmaSelection
        {
            public int? FirmaId { get; set; }
            public bool ExistFirma() => true;
            public event EventHandler<FirmaEventArgs> FirmaIdChanged;

            /// <summary>
            /// The id is set before the event fires, so a handler reading FirmaId during the event
            /// already sees the new company.
            /// </summary>
            public void Wechsle(int? firmaId)
            {
                FirmaId = firmaId;
                FirmaIdChanged?.Invoke(this, new FirmaEventArgs(firmaId));
            }
        }

        /// <summary>
        /// Abfragen records the SQL as filtered for the company. Fill only records its query and
        /// leaves the table empty.
        /// </summary>
        private class Cockpitdaten : IDataContext
        {
            private readonly ISelectConverter converter;
            private readonly Func<string, object> werte;
            public List<string> Abfragen { get; } = new List<string>();

            public Cockpitdaten(ISelectConverter converter, Func<string, object> werte)
            {
                this.converter = converter;
                this.werte = werte;
            }

            public string GetSelect(string select) => converter.GetSelect(select);
            public void Fill(DataTable table, string select) => Abfragen.Add(GetSelect(select));

            public object GetValue(string select)
            {
                var sql = GetSelect(select);
                Abfragen.Add(sql);
                // The answer is chosen from the filtered SQL, so a lookup text must survive the
                // company rewrite.
                return werte(sql);
            }
        }

        /// <summary>
        /// The clock returns 10 April 2024 and the previous month is selected, so the period runs
        /// from 1 to 31 March, written '20240301' and '20240331' in the queries.
        /// </summary>
        private static ÜbersichtController Übersicht(Cockpitdaten daten, Firmenauswahl firma) =>
            new ÜbersichtController(daten, Fake<IDruckManagement>.Of(), Fake<IDashboardPrinting>.Of(), Fake<IExecutable>.Of(), firma,
                new DateRangeController(() => new DateTime(2024, 4, 10)) { SelectedRange = DateRangeController.DateRange.Vormonat });

        /// <summary>
        /// The hours query gets the double 1250.5 and the receivables query gets 1234.5m; any other
        /// value query gets DBNull.
        /// </summary>
        private static object Werte(string sql) =>
            sql.Contains("'Stunden' Art") ? 1250.5 : sql.Contains("Forderungen") ? 1234.5m : (object)DBNull.Value;

        [Fact]
        public void Übersicht_ZeigtDieKennzahlenDesZeitraumsFürDieGewählteFirma()
        {
            var firma = new Firmenauswahl { FirmaId = 3 };
            var daten = new Cockpitdaten(new FirmaSelectConverter(firma), Werte);
            var übersicht = Übersicht(daten, firma);

            übersicht.Load();

            // 1250.5 is exactly representable as a float, so the converted value compares equal.
            Assert.Equal(1250.5f, übersicht.AbrechnungspotentialStunden);
            // Forderung is a currency text in the current culture, so the raw value is formatted
            // the same way before comparing.
            Assert.Equal(1234.5m.ToString("C"), übersicht.Forderung);
            // no rows: no loss
            Assert.Equal(0m, übersicht.UmsatzverlustLohnkosten);
            var stunden = daten.Abfragen.Single(sql => sql.Contains("'Stunden' Art"));
            Assert.Contains("between '20240301' AND '20240331'", stunden);
            Assert.Contains("[firma_gbauftrag_GBFirma].#Firma=3", stunden);
        }

        [Fact]
        public void Übersicht_LädtBeimFirmenwechselDenselbenZeitraumFürAlleFirmen()
        {
            var firma = new Firmenauswahl { FirmaId = 3 };
            var daten = new Cockpitdaten(new FirmaSelectConverter(firma), Werte);
            var übersicht = Übersicht(daten, firma);
            übersicht.Load();
            // Clearing the log keeps only the queries made after the company change.
            daten.Abfragen.Clear();

            // With -1 the expected stunden query carries no "#Firma" filter, while the period
            // stays the same.
            firma.Wechsle(-1);

            var stunden = daten.Abfragen.Single(sql => sql.Contains("'Stunden' Art"));
            Assert.Contains("between '20240301' AND '20240331'", stunden);
            Assert.DoesNotContain("#Firma", stunden);
        }

        [Theory]
        [InlineData("GBTagezeile", "JOIN GBMitarbeiter [firma_GBTagezeile_GBMitarbeiter] ON [firma_GBTagezeile_GBMitarbeiter].ID=[firma_GBTagezeile].[#Mitarbeiter] AND [firma_GBTagezeile_GBMitarbeiter].#Firma=3")]
        [InlineData("GBBenutzer", "JOIN GBMitarbeiter [firma_GBBenutzer_GBMitarbeiter] ON [firma_GBBenutzer_GBMitarbeiter].#benutzer=[firma_GBBenutzer].[ID] AND [firma_GBBenutzer_GBMitarbeiter].#Firma=3")]
        [InlineData("GBNebenkosten", "join GBAuftrag [firma_GBNebenkosten_GBAuftrag] ON [firma_GBNebenkosten].#auftrag=[firma_GBNebenkosten_GBAuftrag].ID AND [firma_GBNebenkosten_GBAuftrag].#Firma=3")]
        [InlineData("GBRechnung", "JOIN (SELECT 3 ID,3 #Firma) [firma_GBRechnung_GBFirma] ON [firma_GBRechnung_GBFirma].ID=[firma_GBRechnung].[#Firma] AND [firma_GBRechnung_GBFirma].#Firma=3")]
        public void Firmenfilter_VerbindetJedeTabelleMitIhrerFirma(string tabelle, string join)
        {
            var sql = $"select sum(x.Betrag) from {tabelle} firma_{tabelle} where firma_{tabelle}.abgerechnet = 0";

            var gefiltert = new FirmaSelectConverter(new Firmenauswahl { FirmaId = 3 }).GetSelect(sql);

            // The join goes between the alias and "where", followed by two spaces. Line breaks in
            // the converter output are dropped, so only the text is compared. GBRechnung joins a
            // one-row derived table built from the company id 3.
            Assert.Equal(sql.Replace($"firma_{tabelle} where", $"firma_{tabelle} {join}  where"), gefiltert.Replace("\r\n", "").Replace("\n", ""));
        }
    }
}
