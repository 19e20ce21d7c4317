/*
 * Links a grid of Leistungen inside a popup editor to the controller. Pressing Enter or
 * double-clicking in the grid closes the popup. Closing the popup assigns the focused row to
 * SelectedLeistung. Opening it focuses the row at the controller's stored index. Every Leistung
 * change rewrites the popup text.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.HOAI;
using VELVORA.GEObüro.HOAI.Honorartafeln;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Initializer
{
	internal class HonorartafelLeistungSelectionInitializer
    {
        public HonorartafelLeistungSelectionInitializer(GridView gridViewLeistungen, PopupContainerEdit popupContainerEditLeistung, HonorartafelController controller)
        {
            gridViewLeistungen.KeyPress += (sender, e) =>
            {
                if (e.KeyChar == '\r')
                {
                    popupContainerEditLeistung.ClosePopup();
                }
            };
            popupContainerEditLeistung.QueryCloseUp += (sender, e) =>
            {
                ILeistung focusedRow = gridViewLeistungen.GetRow(gridViewLeistungen.FocusedRowHandle) as ILeistung;
                controller.SelectedLeistung = focusedRow;
            };
            popupContainerEditLeistung.Popup += (sender, e) =>
            {
                // GetRowHandle turns the data source index into a grid row handle, because the two
                // differ once the grid is sorted or filtered.
                int rowHandle = gridViewLeistungen.GetRowHandle(controller.SelectedLeistungDataSourceIndex);
                gridViewLeistungen.FocusedRowHandle = rowHandle;
                gridViewLeistungen.SelectRow(rowHandle);
            };
            gridViewLeistungen.DoubleClick += (sender, e) =>
            {
                popupContainerEditLeistung.ClosePopup();
            };
            controller.SelectedLeistungChanged += (sender,e) =>
            {
                // The text comes from the repository item assigned to the ArtikelstammId column,
                // so that column must have a ColumnEdit.
                popupContainerEditLeistung.Text = gridViewLeistungen.Columns["ArtikelstammId"].ColumnEdit.GetDisplayText(controller.SelectedLeistung.ArtikelstammId);
            };
        }
    }
}
