/*
 * Keeps the grid view and ArtikelstammController in step in both directions. Changes to the grid's
 * selection and focus are written into the controller's SelectedArtikel and FocusedArtikel. When
 * the controller changes focus, selection or its data source, the grid follows. Row handles are
 * converted from data-source indexes with GetRowHandle so sorting or grouping in the grid does not
 * mix them up.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class GridViewBindingInitializer
    {
        private readonly GridView gridView;
        private readonly ArtikelstammController controller;

        public GridViewBindingInitializer(GridView gridView, ArtikelstammController controller, BindingSource bindingSource)
        {
            this.gridView = gridView;
            this.controller = controller;

            this.gridView.SelectionChanged += (sender, e) =>
            {
                RefreshSelectedArtikel();
            };

            this.gridView.FocusedRowChanged += (sender, e) =>
            {
                RefreshArtikelText();
            };

            this.controller.SelectedArtikelChanged += (sender, e) =>
            {
                this.gridView.FocusedRowHandle = this.gridView.GetRowHandle(this.controller.FocusedDataSourceIndex);
                // BeginSelection/EndSelection batch the clear and the per-row selects so the grid
                // raises its selection change once at the end rather than for each row.
                this.gridView.BeginSelection();
                this.gridView.ClearSelection();
                foreach (var index in this.controller.SelectedDataSourceIndexes)
                {
                    var rowHandle = this.gridView.GetRowHandle(index);
                    this.gridView.SelectRow(rowHandle);
                }

                this.gridView.EndSelection();

                RefreshArtikelText();
            };

            this.controller.DataSourceArtikelChanged += (sender, e) =>
            {
                // The finally block guarantees EndDataUpdate runs even if rebinding throws;
                // otherwise the grid would stay in update mode.
                try
                {
                    gridView.BeginDataUpdate();
                    bindingSource.DataSource = this.controller.DataSourceArtikel;
                    // After rebinding, the grid's selection and focus refer to the new list, so
                    // both are pushed back to the controller.
                    RefreshSelectedArtikel();
                    RefreshArtikelText();
                }
                finally
                {
                    gridView.EndDataUpdate();
                }
            };

            this.controller.FocusedArtikelChanged += (sender, e) =>
            {
                this.gridView.FocusedRowHandle = this.gridView.GetRowHandle(this.controller.FocusedDataSourceIndex);
            };
        }

        private void RefreshSelectedArtikel()
        {
            var result = new List<IArtikel>();

            int[] selectedRows = gridView.GetSelectedRows();
            // Rows that yield no IArtikel, such as group rows, are left out of the controller's
            // selection.
            foreach (var rowHandle in selectedRows)
            {
                var artikel = gridView.GetRow(rowHandle) as IArtikel;

                if (artikel != null)
                {
                    result.Add(artikel);
                }
            }

            controller.SelectedArtikel = result;
        }

        private void RefreshArtikelText()
        {
            var artikel = gridView.GetRow(gridView.FocusedRowHandle);
            // Becomes null when the focused row is not an IArtikel.
            controller.FocusedArtikel = artikel as IArtikel;
        }
    }
}
