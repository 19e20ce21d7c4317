/*
 * Tests the order board's three parts against a DevExpress TileView and its columns: turning
 * step-type groups into kanban columns, building the SQL that loads the steps, and setting the
 * sort. The group binding listens to a view model's property change and rebuilds the view's kanban
 * groups from a delegate that is read again on each notification. The query test fakes the company
 * selection, the order filter and the user parameters, and checks only the end of the generated
 * SQL and its last parameter. The sorting test starts both columns descending and checks that
 * activating the initializer leaves only the chosen one sorted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Tile;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.KanbanBoard;
using Xunit;
using Sortierung = VELVORA.GEObüro.Auftragsboard.Forms.AuftragsboardVorgangSortingInitializer;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The order board shows the open steps of the orders in one column per step-type group; it
    /// loads only the steps the user's rights and the order filter let through and sorts them by
    /// one column.
    /// </summary>
    public class AuftragsboardTests
    {
        /// <summary>
        /// A minimal view model: Melde raises PropertyChanged with the given name, so the test
        /// decides when the binding reacts.
        /// </summary>
        private class Ansicht : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void Melde(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        [Fact]
        public void Auftragsboard_ZeigtJeVorgangsartgruppeEineSpalte()
        {
            var tileView = new TileView();
            var gruppen = new BindingList<IAufgabenGruppeItem>
            {
                Fake<IAufgabenGruppeItem>.Of(("ID", 4), ("Name", "Geplant"), ("Farbe", (int?)Color.Navy.ToArgb())),
                Fake<IAufgabenGruppeItem>.Of(("ID", 7), ("Name", "Erledigt")),
            };
            var ansicht = new Ansicht();
            // The lambda captures gruppen, so reassigning the variable later changes what the next
            // notification reads.
            new BindAufgabeGruppenToKanbanBoard(ansicht, tileView, () => gruppen, "Gruppen");

            ansicht.Melde("Gruppen");

            var spalten = tileView.OptionsKanban.Groups.ToArray();
            Assert.Equal(new[] { "Geplant", "Erledigt" }, spalten.Select(s => s.Caption));
            Assert.Equal(new object[] { 4, 7 }, spalten.Select(s => s.GroupValue));
            // A group with a colour gets it as background with white text; the second group,
            // without a colour, keeps an empty background.
            Assert.Equal(Color.Navy.ToArgb(), spalten[0].Appearance.BackColor.ToArgb());
            Assert.Equal(Color.White.ToArgb(), spalten[0].Appearance.ForeColor.ToArgb());
            Assert.True(spalten[1].Appearance.BackColor.IsEmpty);

            // another property leaves the columns; no groups leave none
            gruppen = null;
            // Only the property name handed to the binding, "Gruppen", triggers a rebuild, so
            // "Gruppe" leaves both columns in place.
            ansicht.Melde("Gruppe");
            Assert.Equal(2, tileView.OptionsKanban.Groups.Count);
            // With the delegate now returning null, the rebuild clears the columns.
            ansicht.Melde("Gruppen");
            Assert.Empty(tileView.OptionsKanban.Groups);
        }

        /// <summary>
        /// Offen keeps only steps without an end; Mitarbeiter opens a subquery over employees that
        /// the company and department cases share.
        /// </summary>
        private const string Offen = " AND [GBVorgang].[Ende] IS NULL";
        private const string Mitarbeiter = "SELECT [#Benutzer] FROM [GBMitarbeiter] WITH (NOLOCK) WHERE ";

        /// <summary>
        /// Each row gives a right, the selected company (-1 for all), the expected end of the SQL,
        /// and its last parameter: the user 21, the employee 8, the company 3, or true where only
        /// the open-step condition comes before the order filter.
        /// </summary>
        [Theory]
        [InlineData("nur_eigene_Vorgänge", 3, Offen + " AND ([#Benutzer#Bearbeiter] = ?)", 21)]
        [InlineData("nur_eigene_Firma", 3, Offen + " AND ([#Benutzer#Bearbeiter] IN (" + Mitarbeiter + "[#Firma] IN (SELECT [#Firma] FROM [GBMitarbeiter] WITH (NOLOCK) WHERE [ID] = ?)))", 8)]
        [InlineData("nur_eigene_Abteilung", 3, Offen + " AND ([#Benutzer#Bearbeiter] IN (" + Mitarbeiter + "[#Abteilung] IN (SELECT -1 [#Abteilung] UNION SELECT [#Abteilung] FROM [GBMitarbeiter] WITH (NOLOCK) WHERE [ID] = ?)) OR [#Benutzer#Bearbeiter] = ?)", 21)]
        [InlineData("alle", 3, Offen + " AND ([#Benutzer#Bearbeiter] IN (" + Mitarbeiter + "[#Firma] = ?))", 3)]   // the chosen company
        [InlineData("alle", -1, Offen, true)]                                                                     // all companies
        [InlineData("deaktiviert", 3, Offen, true)]
        public void Auftragsboard_LädtNurDieVorgängeDieDieRechteZeigen(string recht, int firma, string bedingung, object letzterParameter)
        {
            // The enum comes as a name: Mono cannot read an enum of an assembly with an umlaut in
            // its name from the attribute.
            var query = new AuftragsboardQuery(
                Fake<IFirmaSelection>.Of(("FirmaId", (int?)firma)),
                Fake<IAuftragFilter>.Of(("GetAuftragFilterExpression", "GBAuftrag.ID IN (3,7)")),
                (Vorgangs_Rechte)Enum.Parse(typeof(Vorgangs_Rechte), recht),
                Fake<IGEObüroParameter>.Of(("UserID", 21), ("MitarbeiterID", 8)));

            var sql = query.Select;

            // The order filter expression is appended after the rights condition, so it always
            // ends the statement.
            Assert.EndsWith(bedingung + " AND GBAuftrag.ID IN (3,7)", sql);
            Assert.Equal(letzterParameter, query.Parameters.Last());
        }

        /// <summary>
        /// Sorting by step type follows the chosen direction; sorting by age sorts the days column
        /// the opposite way.
        /// </summary>
        [Theory]
        [InlineData("Vorgangsart", "Aufsteigend", "Ascending", "None")]
        [InlineData("Vorgangsart", "Absteigend", "Descending", "None")]
        [InlineData("Alter", "Aufsteigend", "None", "Descending")]
        [InlineData("Alter", "Absteigend", "None", "Ascending")]
        public void Auftragsboard_SortiertNurNachEinerSpalte(string typ, string richtung, string vorgangsart, string tage)
        {
            // Both columns start descending, which shows that Activate resets the column that is
            // not chosen to None.
            var columnVorgangsart = new TileViewColumn { SortOrder = ColumnSortOrder.Descending };
            var columnTage = new TileViewColumn { SortOrder = ColumnSortOrder.Descending };
            var sortierung = new Sortierung(new TileView(), columnVorgangsart, columnTage)
            {
                SortTyp = (Sortierung.SORTTYP)Enum.Parse(typeof(Sortierung.SORTTYP), typ),
                SortierRichtung = (Sortierung.SORTRICHTUNG)Enum.Parse(typeof(Sortierung.SORTRICHTUNG), richtung),
            };

            sortierung.Activate();

            Assert.Equal(vorgangsart, columnVorgangsart.SortOrder.ToString());
            Assert.Equal(tage, columnTage.SortOrder.ToString());
        }
    }
}
