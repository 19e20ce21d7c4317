/*
 * While a GridControl is printing, sets each cell's background to the colour the cell holds. That
 * colour is either a Color value, or an int ARGB value in a column edited by
 * RepositoryItemColorEdit. The RowCellStyle handler is attached to every view in Views at
 * construction and removed by UnRegister, which Dispose calls once.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlPrintColorEditInitializer : IDisposable
	{
		private GridControl gridControl;
		private bool disposed;

		public GridControlPrintColorEditInitializer(GridControl gridControl)
		{
			this.gridControl = gridControl;

			foreach (GridView view in gridControl.Views)
			{
				view.RowCellStyle += ViewOnRowCellStyle;
			}
		}

		public void UnRegister()
		{
			foreach (GridView view in gridControl.Views)
			{
				view.RowCellStyle -= ViewOnRowCellStyle;
			}
		}

		private void ViewOnRowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			// On screen the handler returns at once, so normal display is unchanged.
			if (!gridControl.IsPrinting)
			{
				return;
			}

			object cellValue = e.CellValue;
			if (cellValue is Color)
			{
				Color color = (Color)cellValue;
				e.Appearance.BackColor = color;
			}
			else if (e.Column.ColumnEdit is RepositoryItemColorEdit)
			{
				cellValue = e.CellValue;
				if (cellValue is int)
				{
					int val = (int)cellValue;
					// Color.FromArgb(int) reads the value as 0xAARRGGBB; for example -65536, which
					// is 0xFFFF0000, gives opaque red.
					e.Appearance.BackColor = Color.FromArgb(val);
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!this.disposed && disposing)
			{
				UnRegister();
				this.gridControl = null;
			}
			this.disposed = true;
		}

		~GridControlPrintColorEditInitializer()
		{
			// The finalizer passes false, so only the flag is set and no handlers are touched from
			// the finalizer thread.
			this.Dispose(false);
		}
	}
}
