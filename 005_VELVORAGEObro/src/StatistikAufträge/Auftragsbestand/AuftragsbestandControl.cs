using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;

namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    /// <summary>
    /// The order backlog: the key date and the euro switch above a pivot grid of the estimated
    /// hours still open (positiv) and already exceeded (negativ), with the bar of saved views.
    /// </summary>
    public class AuftragsbestandControl : XtraUserControl
    {
        private readonly BarManager barManager;

        public AuftragsbestandControl()
        {
            Name = "AuftragsbestandControl";
            PivotGridControl = new PivotGridControl { Name = "pivotGridControl", Dock = DockStyle.Fill };
            // The fields of the query's columns: order type and order as rows, staff group as
            // columns, the open (positiv) and exceeded (negativ) amounts as data.
            AuftragsartField = CreateField("pivotGridFieldAuftragsart", "#Auftragsart", "Auftragsart", PivotArea.RowArea, 0);
            PivotGridControl.Fields.Add(AuftragsartField);
            PivotGridControl.Fields.Add(CreateField("pivotGridFieldAuftrag", "#Auftrag", "Auftrag", PivotArea.RowArea, 1));
            PivotGridControl.Fields.Add(CreateField("pivotGridFieldMitarbeitergruppe", "Mitarbeitergruppe", "Mitarbeitergruppe", PivotArea.ColumnArea, 0));
            PivotGridControl.Fields.Add(CreateField("pivotGridFieldPositiv", "positiv", "positiv", PivotArea.DataArea, 0));
            PivotGridControl.Fields.Add(CreateField("pivotGridFieldNegativ", "negativ", "negativ", PivotArea.DataArea, 1));
            Controls.Add(PivotGridControl);
            Stichtag = new DateEdit { Name = "stichtag" };
            EuroCheckEdit = new CheckEdit { Name = "euroCheckEdit", Text = "Euro" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(Stichtag);
            kopf.Controls.Add(EuroCheckEdit);
            Controls.Add(kopf);
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }

        public PivotGridControl PivotGridControl { get; }

        public PivotGridField AuftragsartField { get; }

        public DateEdit Stichtag { get; }

        public CheckEdit EuroCheckEdit { get; }

        private static PivotGridField CreateField(string name, string spalte, string caption, PivotArea area, int areaIndex)
        {
            return new PivotGridField
            {
                Name = name,
                FieldName = spalte,
                Caption = caption,
                DataBinding = new DataSourceColumnBinding(spalte),
                Area = area,
                AreaIndex = areaIndex
            };
        }

        /// <summary>
        /// The fields positiv and negativ show amounts in euro or hours with two decimals.
        /// </summary>
        public void SetCellFormatForPositiveNegativeColumn(bool showEuro)
        {
            foreach (var field in PivotGridControl.Fields.Where(f => f.FieldName == "positiv" || f.FieldName == "negativ"))
            {
                field.CellFormat.FormatType = FormatType.Numeric;
                field.CellFormat.FormatString = showEuro ? "C2" : "N2";
            }
        }
    }
}
