/*
 * Shows the controlling page of one order. A top strip holds read-only key figures bound to
 * controller properties, plus a check box bound back to the controller. Below it sit three charts
 * side by side: hours, incidental costs, and the billed share of hours as a pie. The two detail
 * charts share the setup in InitDetailChart. Each time the controller raises Loaded, all three
 * charts are rebound to its current tables; the pie uses the same source as the hours chart.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.ManagementCockpit.Initializer;
using VELVORA.GEObüro.ManagementCockpit.Models.Auftrag;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    /// <summary>
    /// The controlling page of an order: its hours and incidental costs over time beside its
    /// invoices, with the average line of each, the share already billed, and the key figures of
    /// hours, rate and invoices.
    /// </summary>
    public class AuftragControllingControl : XtraUserControl
    {
        private readonly ChartControl chartControlStunden = new ChartControl { Name = "chartControlStunden", Dock = DockStyle.Fill };
        private readonly ChartControl chartControlNebenkosten = new ChartControl { Name = "chartControlNebenkosten", Dock = DockStyle.Fill };
        private readonly ChartControl chartControlAbgerechnet = new ChartControl { Name = "chartControlAbgerechnet", Dock = DockStyle.Fill };
        private readonly CheckEdit checkEditAbschnitteZusammenfassen = new CheckEdit { Name = "checkEditAbschnitteZusammenfassen", Text = "Abschnitte zusammenfassen" };

        public AuftragControllingControl(AuftragController controller)
        {
            Controller = controller;
            Name = "AuftragControllingControl";

            var kennzahlen = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kennzahlen.Controls.Add(checkEditAbschnitteZusammenfassen);
            kennzahlen.Controls.Add(Kennzahl("Stunden", nameof(IAuftragController.StundenAnzahl), "N2"));
            kennzahlen.Controls.Add(Kennzahl("Stundensatz", nameof(IAuftragController.StundenSatz), "C2"));
            kennzahlen.Controls.Add(Kennzahl("Rechnungen", nameof(IAuftragController.RechnungsAnzahl), "N0"));
            kennzahlen.Controls.Add(Kennzahl("Rechnungsbetrag", nameof(IAuftragController.RechnungsBetrag), "C2"));
            kennzahlen.Controls.Add(Kennzahl("offen", nameof(IAuftragController.RechnungOffenBetrag), "C2"));
            kennzahlen.Controls.Add(Kennzahl("abgerechnete Nebenkosten", nameof(IAuftragController.AbgerechneteNebenkostenBetrag), "C2"));

            var charts = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            charts.Controls.Add(chartControlStunden, 0, 0);
            charts.Controls.Add(chartControlNebenkosten, 1, 0);
            charts.Controls.Add(chartControlAbgerechnet, 2, 0);
            Controls.Add(charts);
            // The fill panel is added before the top panel, so docking lays out the top strip
            // first and the charts take the remaining space; swapping the two calls would let the
            // charts sit under the strip.
            Controls.Add(kennzahlen);

            // OnPropertyChanged writes the tick to the controller as soon as it changes, not only
            // when the check box loses focus.
            checkEditAbschnitteZusammenfassen.DataBindings.Add("EditValue", controller, nameof(IAuftragController.AbschnitteZusammenfassen), false, DataSourceUpdateMode.OnPropertyChanged);

            InitDetailChart(chartControlStunden, "Stunden", "Dauer", controller.StundenDataSource);
            InitDetailChart(chartControlNebenkosten, "Nebenkosten", "Betrag", controller.NebenkostenDataSource);

            // The pie draws only the Typ 'Stunden' rows of the hours table; each row's argument is
            // its abgerechnet value and its size is DauerAbs.
            var abgerechnet = new Series("abgerechnet", ViewType.Pie) { ArgumentDataMember = "abgerechnet", FilterString = "Typ = 'Stunden'" };
            abgerechnet.ValueDataMembers.AddRange("DauerAbs");
            chartControlAbgerechnet.Series.Add(abgerechnet);
            new AbgerechnetColorInitializer(chartControlAbgerechnet);

            // The charts are rebound on every load; before the first Loaded they keep no data
            // source.
            controller.Loaded += (_, __) =>
            {
                chartControlStunden.DataSource = controller.StundenDataSource;
                chartControlNebenkosten.DataSource = controller.NebenkostenDataSource;
                chartControlAbgerechnet.DataSource = controller.StundenDataSource;
            };
        }

        public IAuftragController Controller { get; }

        /// <summary>
        /// The rows of the given kind over time and the invoices in the same diagram, with the
        /// average of the kind as the second constant line.
        /// </summary>
        private void InitDetailChart(ChartControl chart, string typ, string wertSpalte, object dataSource)
        {
            var diagram = new XYDiagram();
            diagram.AxisY.ConstantLines.Add(new ConstantLine("Null", 0));
            // Both constant lines start at 0: the first marks the zero axis, the second is the
            // average line handed to DurchschnittsLinieInitializer below.
            diagram.AxisY.ConstantLines.Add(new ConstantLine("Durchschnitt", 0));
            chart.Diagram = diagram;
            new DetailAxisXInitializer(diagram.AxisX);
            new DetailsAxisXRangeInitializer(chart, Controller);

            // The two series share the Datum argument and are both stacked bars, so on a date with
            // both a value and an invoice the bars stack. For example, typ "Nebenkosten" gives the
            // filter Typ = 'Nebenkosten'.
            var werte = new Series(typ, ViewType.StackedBar) { ArgumentDataMember = "Datum", FilterString = "Typ = '" + typ + "'" };
            werte.ValueDataMembers.AddRange(wertSpalte);
            var rechnungen = new Series("Rechnung", ViewType.StackedBar) { ArgumentDataMember = "Datum", FilterString = "Typ = 'Rechnung'" };
            rechnungen.ValueDataMembers.AddRange("Betrag");
            chart.Series.Add(werte);
            chart.Series.Add(rechnungen);
            new RechnungsPalettenInitializer(chart);

            // The check uses the source given at construction; if that is not a DataTable, the
            // average line stays at 0.
            if (dataSource is DataTable table)
                new DurchschnittsLinieInitializer(Controller, diagram, table, typ, wertSpalte);
        }

        /// <summary>
        /// Returns a label with a read-only text box bound to the named controller property. The
        /// format sets the display: "N2" shows 12.5 as 12.50, "N0" shows a whole number, and "C2"
        /// shows currency with two decimals. The property name makes each text box name unique.
        /// </summary>
        private Control Kennzahl(string text, string propertyName, string format)
        {
            var textEdit = new TextEdit { Name = "textEdit" + propertyName, Width = 110 };
            textEdit.Properties.ReadOnly = true;
            textEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEdit.Properties.DisplayFormat.FormatString = format;
            textEdit.DataBindings.Add("EditValue", Controller, propertyName);
            var panel = new FlowLayoutPanel { AutoSize = true };
            panel.Controls.Add(new Label { Text = text, AutoSize = true });
            panel.Controls.Add(textEdit);
            return panel;
        }
    }
}
