/*
 * Sorts a tile view either by the Vorgangsart column or by the Tage column, using the SortTyp and
 * SortierRichtung properties set beforehand. Activate clears both columns and then sorts only the
 * chosen one. This happens between BeginSort and EndSort, so the view re-sorts once.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;

namespace VELVORA.GEObüro.Auftragsboard.Forms
{
	public class AuftragsboardVorgangSortingInitializer
	{
		private readonly TileViewColumn columnVorgangsart;
		private readonly TileViewColumn columnTage;
		private readonly TileView tileView;

		public SORTTYP SortTyp { get; set; }
		public SORTRICHTUNG SortierRichtung { get; set; }

		public AuftragsboardVorgangSortingInitializer(TileView tileView, TileViewColumn columnVorgangsart, TileViewColumn columnTage)
		{
			this.tileView = tileView;
			this.columnTage = columnTage;
			this.columnVorgangsart = columnVorgangsart;
		}

		public void Activate()
		{
			try
			{
				tileView.BeginSort();
				var sortOrder = GetSortOrder();
				columnVorgangsart.SortOrder = ColumnSortOrder.None;
				columnTage.SortOrder = ColumnSortOrder.None;
				var column = GetSortColumn();
				// Sorting uses the cell values rather than the display text.
				column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
				column.SortOrder = sortOrder;
			}
			finally
			{
				// EndSort is in finally so that an exception cannot leave the view stuck in a
				// sorting batch.
				tileView.EndSort();
			}
		}

		private ColumnSortOrder GetSortOrder()
		{
			// Alter with Aufsteigend and Vorgangsart with Absteigend both give Descending. The
			// other two combinations give Ascending.
			return SortierRichtung == SORTRICHTUNG.Aufsteigend && SortTyp == SORTTYP.Alter || SortierRichtung == SORTRICHTUNG.Absteigend && SortTyp == SORTTYP.Vorgangsart
				? ColumnSortOrder.Descending
				: ColumnSortOrder.Ascending;
		}

		private DevExpress.XtraGrid.Columns.GridColumn GetSortColumn()
		{
			return SortTyp == SORTTYP.Vorgangsart ? columnVorgangsart : columnTage;
		}

		public enum SORTRICHTUNG { Absteigend, Aufsteigend };

		public enum SORTTYP { Vorgangsart, Alter };
	}
}
