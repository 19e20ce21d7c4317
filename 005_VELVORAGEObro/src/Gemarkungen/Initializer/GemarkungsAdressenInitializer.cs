/*
 * Keeps the address grid limited to the addresses of the location chosen in a location control.
 * Each CurrentLocationChanged of that control calls RefreshData. RefreshData swaps the row filter
 * of the controller's address table inside a grid update block, sets the defaults that new rows
 * take, and makes the grid read-only while no location is chosen.
 */
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Forms;
using VELVORA.GEObüro.XtraGrid;
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsAdressenInitializer
    {
        readonly AutoGridColumnInitializer autoGridColumnInitializer1;
        readonly IGemarkungController gemarkungController;
        readonly GridControl gridControl1;
        readonly GridView gridView1;

        public GemarkungsAdressenInitializer(
            GemarkungAdressenLocationControl gemarkungsAdressenLocation, 
            IGemarkungController gemarkungController, 
            AutoGridColumnInitializer autoGridColumnInitializer1,
            GridControl gridControl1,
            GridView gridView1)
        {
            this.gridView1 = gridView1;
            this.gridControl1 = gridControl1;
            this.autoGridColumnInitializer1 = autoGridColumnInitializer1;
            this.gemarkungController = gemarkungController;

            gemarkungsAdressenLocation.CurrentLocationChanged += (sender, e) => RefreshData();
        }

        private void SetGemarkungsAdressFilter()
        {
            // A null filter from the controller falls back to ID=0. The ID and Typ defaults make
            // rows added in the grid belong to the current location, and a null CurrentLocationId
            // is stored as DBNull.Value.
            var filter = gemarkungController.GetCurrentLocationFilter();
            var valid_filter_exist = filter != null;

            gemarkungController.DataTableGemarkungsAdressen.DefaultView.RowFilter = 
                valid_filter_exist ? filter : "ID=0";

            gemarkungController.DataTableGemarkungsAdressen.Columns["ID"].DefaultValue = 
                (object)gemarkungController.CurrentLocationId ?? DBNull.Value;
            gemarkungController.DataTableGemarkungsAdressen.Columns["Typ"].DefaultValue = 
                gemarkungController.CurrentLocationType;
        }

        public void RefreshData()
        {
            autoGridColumnInitializer1.ActiveLoaderFilter = true;

            // BeginUpdate and EndUpdate bracket the filter and default changes so the grid updates
            // once after all of them are done.
            gridControl1.BeginUpdate();
            SetGemarkungsAdressFilter();
            gridControl1.EndUpdate();

            // Without a current location the grid is read-only, so no rows can be typed in with
            // empty defaults.
            gridView1.OptionsBehavior.ReadOnly = !gemarkungController.HasCurrentLocation();
        }
    }
}
