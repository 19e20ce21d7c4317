/*
 * Starts a drag-and-drop from a DevExpress GridView once the left button, pressed on a data row,
 * has moved outside the system drag rectangle. MouseDown stores the hit info of the press, and
 * MouseMove compares the pointer against that stored point. When a drag starts, MouseMove builds a
 * DataObject that holds the selected rows converted to T, optionally a DragDropInfo, and any extra
 * typed objects. The stored hit info is the only state the two handlers share, and it is cleared
 * after each drag so one press starts at most one drag.
 */
using VELVORA.Core.Forms.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlDragInitializer<T>
	{
		private GridView gridView;
		private DragDropEffects allowedEffect;
		private GridHitInfo downHitInfo;
		private readonly Func<object, T> converter;
		private readonly bool useDragDropInfo;
		private readonly Func<IEnumerable<KeyValuePair<Type, object>>> dragAdditionalObjects;

		public GridControlDragInitializer(GridView gridView, DragDropEffects allowedEffect, Func<object, T> converter = null, bool useDragDropInfo = true, Func<IEnumerable<KeyValuePair<Type, object>>> dragAdditionalObjects = null)
		{
			this.dragAdditionalObjects = dragAdditionalObjects;
			this.useDragDropInfo = useDragDropInfo;
			this.converter = converter;
			this.allowedEffect = allowedEffect;
			this.gridView = gridView;
			this.gridView.MouseMove += GridView_MouseMove;
			this.gridView.MouseDown += GridView_MouseDown;
		}

		private void GridView_MouseDown(object sender, MouseEventArgs e)
		{
			GridHitInfo hitInfo = (sender as GridView).CalcHitInfo(new Point(e.X, e.Y));
			// The press is remembered only for a left click on a row with a non-negative handle,
			// with no modifier or only Shift or only Control held. Otherwise downHitInfo is null
			// and no drag can start until the next press.
			downHitInfo = ((Control.ModifierKeys == 0 || Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.Control) && (e.Button == MouseButtons.Left) && (hitInfo.RowHandle >= 0)) ? hitInfo : null;
		}

		private T[] GetItemsFromSelection()
		{
			// Negative handles (group rows) are filtered out, so only data rows are converted and
			// dragged.
			var rowHandles = gridView.GetSelectedRows().Where(o => o >= 0);
			List<T> retval = new List<T>();
			foreach (var rowHandle in rowHandles)
			{
				var row = gridView.GetRow(rowHandle);
				// Without a converter the row object is cast straight to T, so a row of another
				// type throws InvalidCastException.
				T selRow = converter != null ? converter(row) : (T)row;
				retval.Add(selRow);
			}

			return retval.ToArray();
		}

		private void GridView_MouseMove(object sender, MouseEventArgs e)
		{
			GridView view = sender as GridView;
			if (e.Button == MouseButtons.Left && downHitInfo != null)
			{
				Size dragSize = SystemInformation.DragSize;
				// The rectangle is centred on the press point: with DragSize 4x4 and a press at
				// (100,50) it spans (98,48) to (102,52), so a move of about 2 pixels starts the
				// drag.
				Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
				if (!dragRect.Contains(new Point(e.X, e.Y)))
				{
					var dataObject = CreateDataObject();
					// DoDragDrop returns only when the drag ends. Clearing downHitInfo afterwards
					// stops later moves from starting a second drag, and Handled keeps the grid
					// from also treating the move as its own mouse action.
					view.GridControl.DoDragDrop(dataObject, allowedEffect);
					downHitInfo = null; DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
				}
			}
		}

		private DataObject CreateDataObject()
		{
			DataObject dataObject = new DataObject();
			var rowValues = GetItemsFromSelection();
			// SetData(object) stores the array under its own type, T[], which is the format a drop
			// target must ask for.
			dataObject.SetData(rowValues);

			if (useDragDropInfo)
			{
				var dragDropInfo = CreateDragDropInfo(rowValues);
				dataObject.SetData(dragDropInfo);
			}

			if (dragAdditionalObjects != null)
			{
				foreach (var item in dragAdditionalObjects())
				{
					dataObject.SetData(item.Key, item.Value);
				}
			}

			return dataObject;
		}

		/// <summary>
		/// Reads downHitInfo, so it must run before MouseMove clears it; DragPosition is the handle
		/// of the pressed row, not of every dragged row.
		/// </summary>
		private DragDropInfo CreateDragDropInfo(T[] rowValues)
		{
			return new DragDropInfo()
			{
				DragPosition = downHitInfo.RowHandle,
				Tag = rowValues,
			};
		}
	}
}
