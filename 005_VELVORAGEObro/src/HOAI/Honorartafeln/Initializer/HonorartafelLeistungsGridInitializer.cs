using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.HOAI;
using VELVORA.GEObüro.HOAI.Honorartafeln;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Initializer
{
	/// <summary>
	/// A change of the focused row selects the service and updates its display text.
	/// </summary>
	internal class HonorartafelLeistungsGridInitializer
    {
        public HonorartafelLeistungsGridInitializer(GridView gridView, HonorartafelController controller, TextEdit textEditLeistung)
        {
            gridView.FocusedRowChanged += (sender, e) =>
            {
                ILeistung row = gridView.GetRow(e.FocusedRowHandle) as ILeistung;
                controller.SelectedLeistung = row;
                // Assumes the focused row is an ILeistung; for a handle without a row, the cast
                // yields null.
                textEditLeistung.Text = gridView.Columns["ArtikelstammId"].ColumnEdit.GetDisplayText(row.ArtikelstammId);
            };
        }
    }
}
