/*
 * Expands a master row's detail when the user left-clicks one of its cells, not only its expand
 * button. The MouseDown handler is attached to each GridView in the control's Views at
 * construction, after first being detached so it is never added twice. An optional canExpand
 * callback gets the row handle and the clicked column's field name and can refuse; with no
 * callback every collapsed master row expands. The expansion is queued with BeginInvoke so it runs
 * after the grid has finished handling the click.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlExpandDetailViewsOnRowClickInitializer
	{
		private readonly GridControl gridControl;
		private readonly Func<int, string, bool> canExpand;

		public GridControlExpandDetailViewsOnRowClickInitializer(GridControl gridControl, Func<int, string, bool> canExpand = null)
		{
			this.canExpand = canExpand;
			this.gridControl = gridControl;
			Init();
		}

		private void Init()
		{
			foreach (BaseView view in gridControl.Views)
			{
				GridView gridView = view as GridView;
				if (gridView == null)
					continue;
				// Removing a handler that was never added does nothing, so this
				// unsubscribe-then-subscribe pair leaves exactly one subscription.
				UnSubscribeEvents(gridView);
				SubscribeEvents(gridView);
			}
		}

		private void UnSubscribeEvents(GridView gridView)
		{
			gridView.MouseDown -= GridView_MouseDown_Epand;
		}

		private void SubscribeEvents(GridView gridView)
		{
			gridView.MouseDown += GridView_MouseDown_Epand;
		}

		private bool CanExpand(GridView gridView, int rowHandle, string columnName = null)
		{
			// With no callback the result is true, so every eligible row may expand.
			return canExpand?.Invoke(rowHandle, columnName) ?? true;
		}

		private void GridView_MouseDown_Epand(object sender, MouseEventArgs e)
		{
			GridView gridView = (GridView)sender;
			var hi = gridView.CalcHitInfo(e.Location);
			// Order matters: hi.Column is read only after IsLeftClickInCollapsedRow has shown that
			// the click hit a row cell.
			if (IsLeftClickInCollapsedRow(e, gridView, hi) && CanExpand(gridView, hi.RowHandle, hi.Column.FieldName))
			{
				// Deferred so the grid's own MouseDown processing, such as focusing the cell,
				// completes before the row expands.
				gridControl.BeginInvoke((Action)(() =>
				{
					ExpandMaster(gridView, hi.RowHandle);
				}));
			}
		}

		private void ExpandMaster(GridView gridView, int rowHandle)
		{
			gridView.ExpandMasterRow(rowHandle);
		}

		private bool IsLeftClickInCollapsedRow(MouseEventArgs e, GridView gridView, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi)
		{
			return IsLeftClick(e) && IsClickInRow(hi) && IsMasterRowNotExpanded(gridView, hi.RowHandle);
		}

		private bool IsLeftClick(MouseEventArgs e)
		{
			return e.Button == MouseButtons.Left;
		}

		private bool IsClickInRow(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi)
		{
			// Clicks on group rows or inside an open detail area are not treated as clicks in a
			// row.
			return hi.InRowCell && hi.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowGroup && hi.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.MasterDetail;
		}

		private bool IsMasterRowNotExpanded(GridView gridView, int rowHandle)
		{
			return gridView.IsMasterRow(rowHandle) && !gridView.GetMasterRowExpanded(rowHandle);
		}
	}
}
