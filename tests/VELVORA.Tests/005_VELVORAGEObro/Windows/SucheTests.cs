/*
 * Checks three parts of the search against fixed inputs. Rows of processing states are turned into
 * one SQL condition over the order's Vorgänge, and named periods are resolved from a clock
 * delegate held at a fixed Sunday. The search store collects, removes and intersects result rows
 * by ID and starts over when the search object's name changes. One search field gives the
 * condition text of its operator, value and optional upper bound. Both the store and the SQL
 * builder read their inputs through delegates, so the tests steer them by changing locals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Suche.Controller;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Suche.Enums;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;
using Operator = VELVORA.GEObüro.Windows.Forms.Controls.VergleichsOperatorCombobox.VergleichsOperator;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// The search: the conditions on the Vorgänge of an order, the search store that collects the
    /// results of several searches and the condition of one search field.
    /// </summary>
    public class SucheTests
    {
        /// <summary>
        /// 18.02.2024 is a Sunday. As the last day of its week, it gives lfd_Woche the range Monday
        /// 12.02. to Sunday 18.02.
        /// </summary>
        private static readonly DateTime Sonntag = new DateTime(2024, 2, 18);

        /// <summary>
        /// Adds one processing-state row. Any optional value left null is written as DBNull, so the
        /// builder sees an empty cell.
        /// </summary>
        private static void Zeile(DataTable tabelle, int vorgangsart, Status status, Verknüpfung verknüpfung,
            string bemerkung = null, Zeitbereich? zeitbereich = null, DateTime? von = null, DateTime? bis = null)
        {
            var row = tabelle.NewRow();
            row["#Vorgangsart#Full"] = vorgangsart;
            row["Status"] = (int)status;
            row["Verknüpfung"] = (int)verknüpfung;
            row["Bemerkung"] = (object)bemerkung ?? DBNull.Value;
            row["Zeitbereich"] = zeitbereich.HasValue ? (object)(int)zeitbereich.Value : DBNull.Value;
            row["Von"] = (object)von ?? DBNull.Value;
            row["Bis"] = (object)bis ?? DBNull.Value;
            tabelle.Rows.Add(row);
        }

        /// <summary>
        /// The expected subquery for one Vorgangsart. The extra condition is added in brackets only
        /// when it is given, so Exists(5) ends in "bs.#Vorgangsart = 5)".
        /// </summary>
        private static string Exists(int vorgangsart, string bedingung = null) =>
            "exists (select 1 from GBVorgang bs where bs.#Auftrag = GBAuftrag.ID and bs.#Vorgangsart = " + vorgangsart
            + (bedingung == null ? "" : " and (" + bedingung + ")") + ")";

        [Fact]
        public void TheProcessingStateRowsOfTheOrderSearchBecomeOneCondition()
        {
            var controller = new BearbeitungsstandController(new BearbeitungsstandSqlBuilder(() => Sonntag), new BearbeitungsstandRepository());
            Zeile(controller.DataSource, 3, Status.MindestensEinVorgangOffen, Verknüpfung.Und);
            // OderInKlammer joins this row to the next one with OR inside brackets. The pattern
            // "Grenz*" is expected as like '%Grenz%'.
            Zeile(controller.DataSource, 4, Status.HatBemerkung, Verknüpfung.OderInKlammer, bemerkung: "Grenz*");
            // KeinVorgangVorhanden is expected as "not exists".
            Zeile(controller.DataSource, 5, Status.KeinVorgangVorhanden, Verknüpfung.Und);
            // Fertig ends the condition, so the row for Vorgangsart 7 after it is not expected in
            // the result. The absolute range 01.03. to 31.03. is expected as >= 1 March and < 1
            // April, so the whole of the last day counts.
            Zeile(controller.DataSource, 6, Status.StartInZeitbereich, Verknüpfung.Fertig, zeitbereich: Zeitbereich.absolut,
                von: new DateTime(2024, 3, 1), bis: new DateTime(2024, 3, 31));
            Zeile(controller.DataSource, 7, Status.MindestensEinVorgangVorhanden, Verknüpfung.Und);

            var (where, join) = controller.GetSqlFromBearbeitungsstände(true);

            Assert.Equal(Exists(3, "bs.Datum is not null and bs.Ende is null")
                + " AND (" + Exists(4, "bs.Bemerkung like '%Grenz%'") + " OR not " + Exists(5) + ")"
                + " AND " + Exists(6, "bs.Datum is not null and bs.Datum >= '2024-03-01T00:00:00' and bs.Datum < '2024-04-01T00:00:00'"), where);
            // None of these states needs a join.
            Assert.Equal(string.Empty, join);
        }

        [Theory]
        [InlineData(nameof(Zeitbereich.lfd_Monat), "2024-02-01", "2024-02-29")]
        [InlineData(nameof(Zeitbereich.Vormonat), "2024-01-01", "2024-01-31")]
        [InlineData(nameof(Zeitbereich.lfd_Quartal), "2024-01-01", "2024-03-31")]
        [InlineData(nameof(Zeitbereich.Vorquartal), "2023-10-01", "2023-12-31")]
        [InlineData(nameof(Zeitbereich.lfd_Jahr), "2024-01-01", "2024-12-31")]
        [InlineData(nameof(Zeitbereich.Vorjahr), "2023-01-01", "2023-12-31")]
        [InlineData(nameof(Zeitbereich.lfd_Woche), "2024-02-12", "2024-02-18")]
        [InlineData(nameof(Zeitbereich.next_Woche), "2024-02-19", "2024-02-25")]
        [InlineData(nameof(Zeitbereich.last_Woche), "2024-02-05", "2024-02-11")]
        [InlineData(nameof(Zeitbereich.relativ), "2024-05-02", "2024-05-09")]
        public void NamedPeriodsAreWholeCalendarPeriodsAroundToday(string zeitbereich, string von, string bis)
        {
            var tabelle = new BearbeitungsstandRepository().DataTable;
            // The row's own Von and Bis (02.05. to 09.05.) are expected back only for relativ.
            // Every named period ignores them.
            Zeile(tabelle, 1, Status.EndeInZeitbereich, Verknüpfung.Fertig, zeitbereich: (Zeitbereich)Enum.Parse(typeof(Zeitbereich), zeitbereich),
                von: new DateTime(2024, 5, 2), bis: new DateTime(2024, 5, 9));

            // The clock stands at 15:00 on the Sunday, yet the expected bounds are whole dates.
            var bereich = new BearbeitungsstandSqlBuilder(() => Sonntag.AddHours(15)).GetZeitbereich(new Bearbeitungsstand(tabelle.Rows[0]));

            Assert.Equal((DateTime.Parse(von), DateTime.Parse(bis)), (bereich.von.Value, bereich.bis.Value));
        }

        /// <summary>
        /// A result table with an ID column and a number column, where each row's number is "47"
        /// followed by its ID.
        /// </summary>
        private static DataTable Ergebnisse(params int[] ids)
        {
            var tabelle = new DataTable();
            tabelle.Columns.Add("ID", typeof(int));
            tabelle.Columns.Add("Nummer", typeof(string));
            foreach (var id in ids)
                tabelle.Rows.Add(id, "47" + id);
            return tabelle;
        }

        private static List<DataRow> Zeilen(DataTable tabelle) => tabelle.Rows.Cast<DataRow>().ToList();

        [Fact]
        public void TheSearchStoreCollectsTheResultsOfSeveralSearchesOfOneSearchObject()
        {
            var ergebnisse = Ergebnisse(1, 2, 3);
            var suchName = "Auftrag";
            // The store reads the current results and the search name through delegates, so
            // reassigning the locals below changes what it sees.
            var speicher = new Suchspeicher(() => ergebnisse, () => suchName);
            var viewModel = new SucheErgebnisViewModel(Fake<ISucheController>.Of(
                ("Suchspeicher", speicher), ("DataTableErgebnisse", ergebnisse), ("ExistsData", true)));
            int[] Ids() => speicher.DataTable.Rows.Cast<DataRow>().Select(r => (int)r["ID"]).ToArray();

            viewModel.SuchspeicherAddCommand.Execute(Zeilen(ergebnisse));
            // Adding 3 and 4 to 1, 2, 3 keeps the 3 once, giving 1, 2, 3, 4.
            ergebnisse = Ergebnisse(3, 4);
            viewModel.SuchspeicherAddCommand.Execute(Zeilen(ergebnisse));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Ids());
            Assert.Same(speicher.DataTable, viewModel.DataSource);

            viewModel.SuchspeicherRemoveCommand.Execute(Zeilen(Ergebnisse(2)));
            Assert.Equal(new[] { 1, 3, 4 }, Ids());

            // Intersecting with 3, 4, 5 keeps only the IDs present in both, which are 3 and 4.
            viewModel.SuchspeicherIntersectCommand.Execute(Zeilen(Ergebnisse(3, 4, 5)));
            Assert.Equal(new[] { 3, 4 }, Ids());

            // With another search object, the store starts over and holds only the 9.
            suchName = "Adresse";
            ergebnisse = Ergebnisse(9);
            viewModel.SuchspeicherAddCommand.Execute(Zeilen(ergebnisse));
            Assert.Equal(new[] { 9 }, Ids());
        }

        /// <summary>
        /// A search field as the universal search builds it: the operator, the value and, for
        /// numbers and dates, the upper bound.
        /// </summary>
        private static SuchPanel Suchfeld(Operator op, string typ, string von, string bis, bool einfacheSuche)
        {
            // The check box is the simple search. When it is checked, GLEICH on "Meier" is
            // expected as LIKE '%Meier%'.
            var panel = new SuchPanel(new GBCheckBox { Checked = einfacheSuche }) { ColumnName = "GBAuftrag.Betreff" };
            var operatoren = new VergleichsOperatorCombobox();
            operatoren.SetOperatoren((Operator[])Enum.GetValues(typeof(Operator)));
            operatoren.EnumType = typeof(Operator);
            panel.Controls.Add(operatoren);
            // The value box is named after the column. The upper-bound box carries the suffix BIS
            // and is added only when a bound is given.
            panel.Controls.Add(new GBTextBox("Betreff", typ, 100) { Text = von });
            if (bis != null)
                panel.Controls.Add(new GBTextBox("BetreffBIS", typ, 100) { Text = bis });
            // The operator is chosen only after all the boxes are in the panel.
            operatoren.SelectedValue = op;
            return panel;
        }

        /// <summary>
        /// In the cases, * becomes %, ? becomes _ and a quote is doubled. KLEINER_GLEICH with an
        /// empty lower value takes the upper bound, 20.
        /// </summary>
        [Theory]
        [InlineData(nameof(Operator.GLEICH), "System.String", "Meier", null, false, "GBAuftrag.Betreff = 'Meier'")]
        [InlineData(nameof(Operator.GLEICH), "System.String", "O'Mei*", null, false, "GBAuftrag.Betreff LIKE 'O''Mei%'")]
        [InlineData(nameof(Operator.GLEICH), "System.String", "Meier", null, true, "GBAuftrag.Betreff LIKE '%Meier%'")]
        [InlineData(nameof(Operator.UNGLEICH), "System.String", "Mei?er", null, false, "GBAuftrag.Betreff NOT LIKE 'Mei_er'")]
        [InlineData(nameof(Operator.ISNULL), "System.String", "", null, false, "GBAuftrag.Betreff IS NULL")]
        [InlineData(nameof(Operator.BETWEEN), "System.Int32", "10", "20", false, "GBAuftrag.Betreff BETWEEN 10 and 20")]
        [InlineData(nameof(Operator.KLEINER_GLEICH), "System.Int32", "", "20", false, "GBAuftrag.Betreff <= 20")]
        public void ASearchFieldGivesTheConditionOfItsOperator(string op, string typ, string von, string bis, bool einfacheSuche, string bedingung)
        {
            Assert.Equal(bedingung, Suchfeld((Operator)Enum.Parse(typeof(Operator), op), typ, von, bis, einfacheSuche).ToString());
        }
    }
}
