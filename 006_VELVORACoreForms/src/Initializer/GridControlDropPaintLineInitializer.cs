/*
 * Makes a GridControl a drop target that draws a blue insertion line at the row under the pointer
 * and passes the finished drop to a callback. DragOver hit-tests the pointer and stores the target
 * row handle. It then sets the effect from the first DragDropAction whose Type equals the type of
 * the dragged DragDropInfo's Tag, so a Tag of T[] matches only an action typed T[]. Every change
 * of the target handle invalidates the control so Paint redraws the line, and DragLeave and
 * DragDrop reset it to -1, which hides the line.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlDropPaintLineInitializer
	{
		private GridControl gridControl;
		private Action<IDragDropInfo> setDropObject;
		private DragDropAction[] dropActions;

		/// <summary>
		/// -1 means no current drop target; Paint draws nothing for negative handles.
		/// </summary>
		private int dropTargetRowHandle = -1;
		private int DropTargetRowHandle
		{
			get { return dropTargetRowHandle; }
			// Invalidating on every set makes each DragOver repaint, even when the target row is
			// unchanged.
			set { dropTargetRowHandle = value; gridControl.Invalidate(); }
		}

		public GridControlDropPaintLineInitializer(GridControl gridControl, Action<IDragDropInfo> setDropObject, params DragDropAction[] dropActions)
		{
			this.dropActions = dropActions;
			this.setDropObject = setDropObject;
			this.gridControl = gridControl;
			this.gridControl.AllowDrop = true;
			this.gridControl.DragDrop += GridControl_DragDrop;
			this.gridControl.DragOver += GridControl_DragOver;
			this.gridControl.DragLeave += GridControl_DragLeave;
			this.gridControl.Paint += GridControl_Paint;
		}

		private void GridControl_Paint(object sender, PaintEventArgs e)
		{
			if (DropTargetRowHandle >= 0)
			{
				GridControl gridControl = (GridControl)sender;
				GridView view = (GridView)gridControl.MainView;
				// A handle equal to DataRowCount means "after the last row"; that row has no info,
				// so the line is drawn under the last existing row instead.
				bool dropAfterLastRow = DropTargetRowHandle == view.DataRowCount;
				var info = ((GridViewInfo)view.GetViewInfo()).GetGridRowInfo(dropAfterLastRow ? DropTargetRowHandle - 1 : DropTargetRowHandle);
				if (info != null)
				{
					Point startPoint, endPoint;
					if (dropAfterLastRow)
					{
						startPoint = new Point(info.Bounds.Left, info.Bounds.Bottom - 1);
						endPoint = new Point(info.Bounds.Right, info.Bounds.Bottom - 1);
					}
					else
					{
						// One pixel above the target row's top, marking insertion before that row.
						startPoint = new Point(info.Bounds.Left, info.Bounds.Top - 1);
						endPoint = new Point(info.Bounds.Right, info.Bounds.Top - 1);
					}
					e.Graphics.DrawLine(Pens.Blue, startPoint, endPoint);
				}
			}
		}

		private void GridControl_DragLeave(object sender, EventArgs e)
		{
			DropTargetRowHandle = -1;
		}

		private void GridControl_DragOver(object sender, DragEventArgs e)
		{
			GridControl gridControl = (GridControl)sender;
			Point position = gridControl.PointToClient(new Point(e.X, e.Y));
			GridView view = gridControl.GetViewAt(position) as GridView;
			if (view != null)
			{
				GridHitInfo info = view.CalcHitInfo(position);
				// Pointing at the empty area below the rows yields DataRowCount, e.g. 5 with five
				// data rows, meaning append at the end.
				DropTargetRowHandle = (info.HitTest == GridHitTest.EmptyRow) ? view.DataRowCount : info.RowHandle;
				// The effect starts as None, so data without a DragDropInfo, or with a Tag type no
				// action lists, is refused.
				e.Effect = DragDropEffects.None;
				if (DropTargetRowHandle >= 0 && e.Data.GetDataPresent(typeof(DragDropInfo)))
				{
					Type tagType = ((IDragDropInfo)e.Data.GetData(typeof(DragDropInfo))).Tag.GetType();
					foreach (var item in this.dropActions)
					{
						if (tagType == item.Type)
						{
							e.Effect = item.Effect;
							// The first matching action wins; later actions with the same Type are
							// never used.
							return;
						}
					}
				}
			}
		}

		private void GridControl_DragDrop(object sender, DragEventArgs e)
		{
			// WinForms raises DragDrop only when DragOver left an effect other than None, which
			// here requires a DragDropInfo in the data.
			var dragDropInfo = (DragDropInfo)e.Data.GetData(typeof(DragDropInfo));
			// The position is copied before the reset below sets the handle back to -1.
			dragDropInfo.DropPosition = DropTargetRowHandle;
			DropTargetRowHandle = -1;
			setDropObject(dragDropInfo);
		}
	}
}
