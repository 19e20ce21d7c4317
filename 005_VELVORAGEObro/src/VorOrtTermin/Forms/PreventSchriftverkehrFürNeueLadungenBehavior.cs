/*
 * For rows that are not an IGrenztermineItem or have no saved ID (ID of 0 or less), the button
 * editor of the grid's Ladungen column is swapped for a plain RepositoryItem during
 * CustomRowCellEdit. Such rows therefore get no button.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.VorOrtTermin.Forms
{
	class PreventSchriftverkehrFürNeueLadungenBehavior
	{
		/// <summary>
		/// One shared instance is handed to every cell that loses its button.
		/// </summary>
		private RepositoryItem emptyItem = new RepositoryItem();

		public PreventSchriftverkehrFürNeueLadungenBehavior(GridView gridView)
		{
            gridView.CustomRowCellEdit += GridViewMain_CustomRowCellEdit_KeinSchriftverkehrFürNeueLadungen;
		}

		private void GridViewMain_CustomRowCellEdit_KeinSchriftverkehrFürNeueLadungen(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.RepositoryItem is DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit && e.Column.FieldName == "Ladungen")
            {
                IGrenztermineItem row = ((DevExpress.XtraGrid.Views.Grid.GridView)sender).GetRow(e.RowHandle) as IGrenztermineItem;

                // Rows that have not been saved yet carry an ID of 0 or less, so there is no
                // Vorgang for their Ladungen to refer to.
                if (row == null || row.ID <= 0)
                    e.RepositoryItem = emptyItem;
            }
        }
	}
}
