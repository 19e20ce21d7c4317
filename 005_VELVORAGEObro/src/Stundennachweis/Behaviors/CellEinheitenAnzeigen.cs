/*
 * Picks, cell by cell, the editor that formats a double value in the grid: an hours editor for
 * rows whose Beschreibung contains "tunden" or equals "Nachtarbeit", and a currency editor for
 * every other row with a description. The constructor hooks the grid's CustomRowCellEdit event and
 * builds both editors once, through the column manager's numeric provider and initializer, so the
 * handler only hands out the items it already has.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Behaviors;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Stundennachweis.Behaviors
{
    class CellEinheitenAnzeigen
    {
        private RepositoryItemTextEdit currencyRepositoryItem;
        private RepositoryItemTextEdit stundenRepositoryItem;

        public CellEinheitenAnzeigen(GridView gridView, DefaultGridColumnManager manager)
        {
            gridView.CustomRowCellEdit += SummeGridView_CustomRowCellEdit;
            var numericProvider = manager.CreateNumericProvider();
            var numericInitializer = manager.CreateNumericInitializer();
            currencyRepositoryItem = numericProvider.TryCreateRepositoryItem("decimal", typeof(decimal), false);
            stundenRepositoryItem = numericProvider.TryCreateRepositoryItem("float", typeof(float), false);

            numericInitializer.Init(currencyRepositoryItem, "decimal", typeof(decimal));
            numericInitializer.Init(stundenRepositoryItem, "double", typeof(double));
        }

        private void SummeGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            var row = ((GridView)sender).GetDataRow(e.RowHandle);
            // Row handles with no DataRow behind them keep the column's default editor.
            if (row == null) return;
            var beschreibung = row["Beschreibung"] as string;

            if (string.IsNullOrEmpty(beschreibung) == false
                    && e.CellValue is double)
            {
                // The match is case-sensitive, so "Überstunden" and "Stunden" both get the hours
                // editor, while "Zuschlag" gets the currency one.
                e.RepositoryItem = beschreibung.Contains("tunden") || beschreibung == "Nachtarbeit" ? stundenRepositoryItem : currencyRepositoryItem;
            }
        }
    }
}
