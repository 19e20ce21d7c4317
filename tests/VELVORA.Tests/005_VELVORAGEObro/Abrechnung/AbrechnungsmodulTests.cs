/*
 * Tests the billing module's calculations, the GAEB import and export of items and titles, the
 * first and last flags of generated positions, the account guids of fee finders and the writing of
 * order master data into a grid cell. The constructor puts fixed calculation and tax info (19 and
 * 7 percent VAT) into static properties of AbrechnungsartBerechnung, which the calculations here
 * read; one test replaces the calculation info with its own list. Two small subclasses, Leistung
 * and Mehrwertsteuer, open the protected calculation so that a test can run it on a list of
 * booking items and read the amount.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using Xunit;
using CalculateItem = VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung.CalculateItem;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The calculations of a billing module: an item with its fee lines (fee per unit with a
    /// minimum fee, a surcharge, a percentage of another line, rounding to the cent), the booking
    /// items they leave for the invoice and the VAT line over them. Each is calculated as the
    /// invoice table calculates its rows; the account check that follows needs the database.
    /// </summary>
    [Collection(nameof(Abrechnungsmodule))]
    public class AbrechnungsmodulTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the static infos are set again before every
        /// test, also after the GAEB test has put in its own list.
        /// </summary>
        public AbrechnungsmodulTests()
        {
            AbrechnungsartBerechnung.BerechnungsInfo = Fake<IBerechnungsInfo>.Of(("UstAbrechnung_", UstAbrechnung.neu),
                ("KostenträgerID", -1), ("KostenträgerItems", new IKostenträgerItem[0]));
            AbrechnungsartBerechnung.SteuerInfo = Fake<ISteuerInfo>.Of(("Umsatzsteuer", 19f), ("UmsatzsteuerErmäßigt", 7f));
        }

        /// <summary>
        /// An item whose fee lines are its children; it is billed at the normal VAT rate.
        /// </summary>
        private class Leistung : KOBerechnung
        {
            public Leistung(params AbrechnungsartBerechnung[] positionen)
            {
                UstSatz = Umsatzsteuer.Normal;
                foreach (var position in positionen)
                {
                    // A sub-item whose article gives no VAT rate takes its parent's (as loaded).
                    position.UstSatz = Umsatzsteuer.Keine;
                    addChild(position);
                }
            }

            /// <summary>
            /// Runs the calculation from a fresh start and returns the net amount; the test expects
            /// one booking item in the list for each line that yields an amount.
            /// </summary>
            public decimal Berechne(List<CalculateItem> buchungen)
            {
                InitBerechnung();
                return calculate(buchungen, 0, UstSatz, Buchungsart, 0, 0);
            }
        }

        private class Mehrwertsteuer : UmsatzsteuerBerechnung
        {
            /// <summary>
            /// Works out the VAT over the booking items the item calculation left, with the net
            /// subtotal passed as both of the last two arguments.
            /// </summary>
            public decimal Berechne(List<CalculateItem> buchungen, decimal zwischensumme)
            {
                UstSatz = Umsatzsteuer.Normal;
                InitBerechnung();
                return calculate(buchungen, 0, UstSatz, Buchungsart, zwischensumme, zwischensumme);
            }
        }

        [Fact]
        public void Leistung_ComputesItsFeeLinesTheirBookingsAndTheVat()
        {
            // 3 × 45 = 135 lies below the minimum of 200, so the line is expected to book 200 and
            // report IsMindestgebühr.
            var grundgebühr = new GebührMitMindestgebührPosition(45m, 200m) { Anzahl = 3 };
            // Expected: 2 × 40 = 80, plus 15, gives 95.
            var zuschlag = new ZuschlagsPosition { Gebühr = 40m, Anzahl = 2, Zuschlag = 15m };
            // 12.5 % of the 200 of the basic fee gives 25.
            var erschwernis = new ProzentBerechnung { BasisBerechnung = grundgebühr, ProzentF = 12.5f };
            // 25 × 0.105 = 2.625, which rounds to 2.63.
            var kopien = new GebührenPosition(0.105m) { Anzahl = 25 };
            // A line with no quantity books nothing and is absent from the expected bookings.
            var leerePosition = new GebührenPosition(80m) { Anzahl = 0 };
            var leistung = new Leistung(grundgebühr, zuschlag, erschwernis, kopien, leerePosition);
            var buchungen = new List<CalculateItem>();

            decimal netto = leistung.Berechne(buchungen);

            // 200 + 95 + 25 + 2.63 = 322.63.
            Assert.Equal(322.63m, netto);
            Assert.True(grundgebühr.IsMindestgebühr);
            Assert.Equal(new[] { (200m, (AbrechnungsartBerechnung)grundgebühr), (95m, zuschlag), (25m, erschwernis), (2.63m, kopien) },
                buchungen.Select(b => (b.Buchungsbetrag, b.Berechnung)));
            // 19 % of 322.63 is 61.2997, rounded to 61.30.
            Assert.Equal(61.30m, new Mehrwertsteuer().Berechne(buchungen, netto));
        }

        [Fact]
        public void GaebPosition_ImportsAnItemWhoseTextHasNoOutline()
        {
            // The description is plain text in a p element with no outline numbering; quantity,
            // item number and text must still be read.
            var item = XElement.Parse(@"<Item ID=""I1"" RNoPart=""0010""><Qty>4</Qty><QU>m</QU>
                <Description><CompleteText><DetailTxt><Text><p>Grenzpunkt abmarken</p></Text></DetailTxt></CompleteText></Description></Item>");
            var position = new GaebBoQBodyItemBerechnung();

            position.Import(item);

            Assert.Equal(4f, position.Anzahl);
            Assert.Equal("0010", position.Paragraph);
            Assert.Contains("Grenzpunkt abmarken", position.Format);
        }

        [Fact]
        public void GaebKategorie_TotalsOnlyItsOwnPositions()
        {
            var titel1 = new GaebBoQBodyBerechnung { ID = "T1", RNoPart = "01", Ebene = 1 };
            var titel2 = new GaebBoQBodyBerechnung { ID = "T2", RNoPart = "02", Ebene = 1 };
            // Both titles read the same flat list of calculations; the expected totals show each
            // title counting only the level 2 items that follow it up to the next title, so 100
            // and 40 rather than 140.
            AbrechnungsartBerechnung.BerechnungsInfo = Fake<IBerechnungsInfo>.Of(("Berechnungen", new AbrechnungsartBerechnung[]
            {
                titel1, new GaebBoQBodyItemBerechnung { Ebene = 2, GesamtBetrag = 100m },
                titel2, new GaebBoQBodyItemBerechnung { Ebene = 2, GesamtBetrag = 40m },
            }));
            var gaeb = XElement.Parse("<GAEB><Award><BoQ><BoQBody/></BoQ></Award></GAEB>");

            titel1.Export(gaeb);
            titel2.Export(gaeb);

            Assert.Equal(new[] { "100", "40" }, gaeb.Descendants("Total").Select(t => t.Value));
        }

        private class Ausgabe : PositionsAusgabeGenerator<EinzelPositionsBerechnung>
        {
            public override EinzelPositionsBerechnung[] Generate()
            {
                var vorlage = new EinzelPositionsBerechnung();
                var positionen = new List<EinzelPositionsBerechnung>();
                for (int i = 0; i < 3; i++)
                {
                    var position = ClonePosition(vorlage);
                    // Called before the new position is added, so the list holds only the earlier
                    // positions.
                    SetFirstAndLast(positionen, position);
                    positionen.Add(position);
                }
                return positionen.ToArray();
            }
        }

        [Fact]
        public void PositionsAusgabe_FlagsOnlyTheFirstPositionFirstAndOnlyTheLastLast()
        {
            Assert.Equal(new[] { (true, false), (false, false), (false, true) },
                new Ausgabe().Generate().Select(p => (p.First, p.Last)));
        }

        [Fact]
        public void UnterlagenGebühr_TakesTheGuidOfItsVatRateAndBookingType()
        {
            // Each pair of VAT rate and booking type is expected to give its own guid constant.
            string Guid(Umsatzsteuer ust, Buchungsart buchungsart) => new UnterlagenGebührenNebenkostenFinder(null, ust, buchungsart).GetGuid();

            Assert.Equal(StandardAbrechnungsmodul.UnterlagenGebührenNebenkostenErlöseUstGuid, Guid(Umsatzsteuer.Normal, Buchungsart.Erlös));
            Assert.Equal(StandardAbrechnungsmodul.UnterlagenGebührenNebenkostenErlöseFreiGuid, Guid(Umsatzsteuer.Frei, Buchungsart.Erlös));
            Assert.Equal(StandardAbrechnungsmodul.UnterlagenGebührenNebenkostenAuslagenUstGuid, Guid(Umsatzsteuer.Normal, Buchungsart.Auslagen));
            Assert.Equal(StandardAbrechnungsmodul.ÜbernahmeGebührenNebenkostenErlöseUstGuid, new ÜbernahmeGebührenNebenkostenFinder(null, Umsatzsteuer.Normal, Buchungsart.Erlös).GetGuid());
        }

        [Fact]
        public void AuftragsstammdatenInitializer_ValueLoadedIntoAnOpenCellEditorStays()
        {
            var tabelle = new DataTable();
            tabelle.Columns.Add("Bemerkung", typeof(string));
            tabelle.Rows.Add("alt");
            var view = new GridView();
            var spalte = new GridColumn { FieldName = "Bemerkung", Visible = true };
            view.Columns.Add(spalte);
            var grid = new GridControl { MainView = view, DataSource = tabelle, Dock = DockStyle.Fill };
            using var form = new Form();
            form.Controls.Add(grid);
            // The form is shown so that the grid is created and an editor can open in the focused
            // row.
            form.Show();
            view.FocusedRowHandle = 0;
            view.ShowEditor();
            // Text typed into the open editor, not yet written to the row.
            grid.Controls.OfType<DataGridView>().Single().EditingControl.Text = "getippt";

            // What the menu item "aus Auftragsstammdaten aktualisieren" does with the value that it
            // reads from the order (reading it needs the database).
            typeof(RepositoryItemTextEditAuftragsstammdatenInitializer).GetMethod("SetValueToColumn", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { spalte, "aus dem Auftrag" });

            // The value taken from the order must reach the row in place of the typed text.
            Assert.Equal("aus dem Auftrag", tabelle.Rows[0]["Bemerkung"]);
        }
    }

    /// <summary>
    /// Tests of this collection change static state of AbrechnungsartBerechnung, so they must not
    /// run alongside other collections.
    /// </summary>
    [CollectionDefinition(nameof(Abrechnungsmodule), DisableParallelization = true)]
    public class Abrechnungsmodule
    {
    }
}
