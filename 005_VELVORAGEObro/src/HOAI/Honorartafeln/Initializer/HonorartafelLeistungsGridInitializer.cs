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
                // The focused row is expected to be an ILeistung; for a handle without a row, the cast
                // yields null: the display text is cleared and the selected service is kept, since
                // the controller requires a non-null service.
                if (row == null)
                {
                    textEditLeistung.Text = string.Empty;
                    return;
                }
                controller.SelectedLeistung = row;
                textEditLeistung.Text = gridView.Columns["ArtikelstammId"].ColumnEdit.GetDisplayText(row.ArtikelstammId);
            };
        }
    }
}
