using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Data;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Contracts.Dokumente;
using Xunit;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.Tests.GEObuero.Backbone
{
    /// <summary>
    /// The program's settings (GEObüroEinstellungen), kept as XML under "GBEinstellungen" in
    /// GBParameter. Settings with their defaults read old values from the database (evtlConvert),
    /// so these tests make them without defaults.
    /// </summary>
    public class EinstellungenTests
    {
        /// <summary>
        /// Konfiguration.Save and LoadFromDb write and read the settings, their holidays among them
        /// (Feiertage: statutory ones and free days), through the XML serializer.
        /// </summary>
        [Fact]
        public void TheHolidaysOfTheSettingsAreReadBackFromTheirXml()
        {
            var feiertage = new[]
            {
                new Feiertag("Neujahr", new DateTime(2025, 1, 1), false),
                new Feiertag("Betriebsausflug", new DateTime(2025, 6, 13), true)
            };

            var xml = Serializer.ToXml(feiertage);
            var gelesen = (Feiertag[])Serializer.XmlTo(xml, typeof(Feiertag[]));

            Assert.Equal(new[] { "Neujahr", "Betriebsausflug" }, gelesen.Select(f => f.Name));
            Assert.Equal(new[] { new DateTime(2025, 6, 13) }, gelesen.Where(f => f.Frei).Select(f => f.Datum));
        }

        /// <summary>
        /// Combo boxes show the short name for the tables listed (table name without its "GB"),
        /// each word followed by a space as the settings' migration writes the list.
        /// </summary>
        [Theory]
        [InlineData("GBVorgangsart", true)]
        [InlineData("GBMitarbeiter", true)]
        [InlineData("GBAdresse", false)]
        [InlineData("GBArt", false)]
        [InlineData("GB", false)]
        public void TheShortNameIsShownForTheTablesListed(string tabelle, bool kurzname)
        {
            var einstellungen = new GEObüroEinstellungen(false) { KurznameInCombo = "Vorgangsart Mitarbeiter " };

            Assert.Equal(kurzname, einstellungen.ShouldShowKurznameFor(tabelle));
        }

        /// <summary>
        /// The default list ends in its last word without a space after it.
        /// </summary>
        [Fact]
        public void TheShortNameIsShownForTheLastTableOfTheDefaultList()
        {
            var einstellungen = new GEObüroEinstellungen(false) { KurznameInCombo = "Vorgangsart Rechnungsmodul Mitarbeiter" };

            Assert.True(einstellungen.ShouldShowKurznameFor("GBMitarbeiter"));
        }

        /// <summary>
        /// Saving a new document storage target warns (GoBD) when the documents leave the database;
        /// the test confirms each warning it sees.
        /// </summary>
        [Theory]
        [InlineData(AblageMedium.Datenbank, AblageMedium.Directory, true)]
        [InlineData(AblageMedium.Directory, AblageMedium.Datenbank, false)]
        public void LeavingTheDatabaseAsDocumentStorageIsWarnedOf(AblageMedium alt, AblageMedium neu, bool gewarnt)
        {
            var einstellungen = new GEObüroEinstellungen(false);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(GEObüroEinstellungen).GetField("dokumentAblageZielAlt", flags).SetValue(einstellungen, alt);
            typeof(GEObüroEinstellungen).GetField("dokumentAblageZiel", flags).SetValue(einstellungen, neu);
            var warnungen = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (_, __) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
                    {
                        warnungen.Add(box.Text);
                        Controls(box).OfType<CheckEdit>().Single().Checked = true;
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                Assert.True((bool)typeof(GEObüroEinstellungen).GetMethod("WarnungVorDatenbankWechsel", flags).Invoke(einstellungen, null));
            }

            Assert.Equal(gewarnt ? new[] { "Dokument-Ablage" } : new string[0], warnungen);
            Assert.Equal(neu, typeof(GEObüroEinstellungen).GetField("dokumentAblageZiel", flags).GetValue(einstellungen));
        }

        private static IEnumerable<Control> Controls(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
