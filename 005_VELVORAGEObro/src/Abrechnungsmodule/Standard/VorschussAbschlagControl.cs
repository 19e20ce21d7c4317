/*
 * Lets the user pick advance and partial invoices for the current cost bearer and stores the picks
 * in the VorschussAbschlagBerechnung. The constructor hooks ColumnChanged, so setting
 * #Kostenträger on a row ticks or clears Auswahl. Init binds the table and narrows the grid to
 * this bearer's address and to invoices not yet credited. AcceptChanges then groups every row that
 * has a #Kostenträger by that value into RechnungsAuswahl.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Collection;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public partial class VorschussAbschlagControl : AbrechnungsartControl
    {
        private readonly DataTable table;
        private readonly int kostenträgerID = -1;

        public VorschussAbschlagControl(DataTable table, int kostenträgerID)
        {
            this.table = table;
            this.kostenträgerID = kostenträgerID;

            InitializeComponent();

            // Auswahl verändern (del. row changed)
            if (!Designer.DesignMode)
                table.ColumnChanged += table_ColumnChanged;
        }

        public override void Init(bool added, System.Collections.Generic.IEnumerable<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung> currentBerechnungen)
        {
            base.Init(added, currentBerechnungen);

            auswahlListe.setDataSource(table);

            // Filter anwenden, nur Beträge vom aktuellen Kostenträger
            var dataView = auswahlListe.DataGrid.CurrencyManager.List as DataView;

            // The filter is set only when the grid's list is a DataView; otherwise every row stays
            // visible. Example: address ID 42 gives "[#Adresse]=42 and [#Rechnung#angerechnet_in]
            // is null".
            if (dataView != null)
                dataView.RowFilter = string.Format("[#Adresse]={0} and [#Rechnung#angerechnet_in] is null", AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerAdressID);
        }

        private void table_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            // Auswahl becomes true only when the new #Kostenträger value is an int, so setting it
            // back to DBNull clears the tick.
            if (string.Compare(e.Column.ColumnName, "#Kostenträger", false) == 0)
                e.Row["Auswahl"] = e.Row["#Kostenträger"] is int; // Häkchen autom. setzten
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            acceptChanges();
        }

        private void acceptChanges()
        {
            // extrahiere aktuelle Rechnung
            var abrs = table.Select("[#Kostenträger] is not null");

            VorschussAbschlagBerechnung ber = (VorschussAbschlagBerechnung)Abrechnungsart;

            // A fresh dictionary replaces the previous selection on each accept, so only rows with
            // a #Kostenträger at this moment count. Example: rows (K=5,R=10), (K=5,R=11) and
            // (K=7,R=12) give {5:[10,11], 7:[12]}.
            ber.RechnungsAuswahl = new SerializableDictionary<int, System.Collections.Generic.List<int>>();

            foreach (var row in abrs)
            {
                System.Collections.Generic.List<int> ints;
                // Key prüfen
                if (!ber.RechnungsAuswahl.TryGetValue((int)row["#Kostenträger"], out ints))
                {
                    ints = new System.Collections.Generic.List<int>();
                    ber.RechnungsAuswahl.Add((int)row["#Kostenträger"], ints);
                }

                ints.Add((int)row["#Rechnung"]);
            }
        }
    }
}
