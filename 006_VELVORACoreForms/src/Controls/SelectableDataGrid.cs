using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A data grid that tells which of its rows are selected. Where RowsMoving is handled, the
    /// selected rows can be dragged by their row headers onto another row: RowsMoving then tells the
    /// owner, who may put its data in the new order itself and cancel; otherwise the grid moves the
    /// rows in their table (OnRowMoved after each). AllowRowMoving switches the dragging on and off.
    /// </summary>
    public class SelectableDataGrid : CustomDataGrid, ISelectableRows
    {
        private const string DragFormat = "VELVORA.Core.Forms.Controls.SelectableDataGrid.Rows";

        private EventHandler<RowsMovingEventArg> rowsMoving;
        private Rectangle dragBox = Rectangle.Empty;

        public event EventHandler<RowsMovingEventArg> RowsMoving
        {
            add
            {
                rowsMoving += value;
                AllowRowMoving = true;
            }
            remove
            {
                rowsMoving -= value;
            }
        }

        private bool allowRowMoving;

        /// <summary>
        /// Whether the selected rows can be dragged onto another row (where RowsMoving is not handled,
        /// the grid moves them in their table).
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool AllowRowMoving
        {
            get => allowRowMoving;
            set
            {
                allowRowMoving = value;
                if (value)
                    AllowDrop = true;
            }
        }

        /// <summary>
        /// The data rows of the selected grid rows, top down.
        /// </summary>
        public DataRow[] SelectedRows
        {
            get
            {
                List<DataRow> rows = new List<DataRow>();
                CurrencyManager manager = CurrencyManager;
                if (manager != null)
                {
                    for (int i = 0; i < manager.Count; i++)
                    {
                        if (IsSelected(i) && manager.List[i] is DataRowView view)
                            rows.Add(view.Row);
                    }
                }
                return rows.ToArray();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragBox = Rectangle.Empty;
            if (allowRowMoving && e.Button == MouseButtons.Left && HitTest(e.X, e.Y).Type == HitTestType.RowHeader)
            {
                Size size = SystemInformation.DragSize;
                dragBox = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
            }
        }

        /// <summary>
        /// Whether several rows can be selected at once; when false, a click or key that selects a
        /// row leaves only the current row selected.
        /// </summary>
        public bool MultiSelect { get; set; } = true;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            KeepOnlyCurrentRowSelected();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            KeepOnlyCurrentRowSelected();
        }

        private void KeepOnlyCurrentRowSelected()
        {
            CurrencyManager manager = CurrencyManager;
            if (MultiSelect || manager == null)
                return;
            for (int i = 0; i < manager.Count; i++)
            {
                if (i != CurrentRowIndex && IsSelected(i))
                    UnSelect(i);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragBox != Rectangle.Empty && e.Button == MouseButtons.Left && !dragBox.Contains(e.X, e.Y))
            {
                dragBox = Rectangle.Empty;
                DataRow[] rows = SelectedRows;
                if (rows.Length > 0)
                    DoDragDrop(new DataObject(DragFormat, rows), DragDropEffects.Move);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (allowRowMoving && e.Data.GetDataPresent(DragFormat))
                e.Effect = DragDropEffects.Move;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (!allowRowMoving || !(e.Data.GetData(DragFormat) is DataRow[] rows))
                return;
            Point punkt = PointToClient(new Point(e.X, e.Y));
            HitTestInfo treffer = HitTest(punkt.X, punkt.Y);
            if (treffer.Row < 0)
                return;
            RowsMovingEventArg args = new RowsMovingEventArg(rows, treffer.Row);
            rowsMoving?.Invoke(this, args);
            if (!args.Cancel)
                Verschieben(rows, treffer.Row);
        }

        /// <summary>
        /// After a row was moved from position fromRow of the grid to position toRow.
        /// </summary>
        protected virtual void OnRowMoved(DataRow row, int fromRow, int toRow)
        {
        }

        /// <summary>
        /// Moves the rows in their table before the row shown at position ziel: each is put there anew with its
        /// values (so it counts as a new row of the table).
        /// </summary>
        private void Verschieben(DataRow[] rows, int ziel)
        {
            CurrencyManager manager = CurrencyManager;
            if (manager == null || ziel >= manager.Count || !(manager.List[ziel] is DataRowView zielView))
                return;
            DataRow zielRow = zielView.Row;
            foreach (DataRow row in rows)
            {
                if (row == zielRow || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                    continue;
                DataTable table = row.Table;
                int von = Position(manager, row);
                DataRow neu = table.NewRow();
                neu.ItemArray = row.ItemArray;
                table.Rows.Remove(row);
                table.Rows.InsertAt(neu, table.Rows.IndexOf(zielRow));
                OnRowMoved(neu, von, Position(manager, neu));
            }
        }

        private static int Position(CurrencyManager manager, DataRow row)
        {
            for (int i = 0; i < manager.Count; i++)
            {
                if (manager.List[i] is DataRowView view && view.Row == row)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The positions of the selected grid rows, top down.
        /// </summary>
        public int[] SelectedRowsIndices
        {
            get
            {
                List<int> indices = new List<int>();
                CurrencyManager manager = CurrencyManager;
                for (int i = 0; manager != null && i < manager.Count; i++)
                {
                    if (IsSelected(i))
                        indices.Add(i);
                }
                return indices.ToArray();
            }
        }

        /// <summary>
        /// Clears the selection of all rows.
        /// </summary>
        public void ResetSelection_()
        {
            ResetSelection();
        }

        public void SelectAll()
        {
            CurrencyManager manager = CurrencyManager;
            for (int i = 0; manager != null && i < manager.Count; i++)
                Select(i);
        }

        /// <summary>
        /// The list items (DataRowViews for a table) of the selected grid rows, top down.
        /// </summary>
        public object[] GetSelectedRows()
        {
            CurrencyManager manager = CurrencyManager;
            List<object> rows = new List<object>();
            foreach (int i in SelectedRowsIndices)
                rows.Add(manager.List[i]);
            return rows.ToArray();
        }

        object[] ISelectableRows.SelectedRows => GetSelectedRows();

        public object GetFocusedRow()
        {
            CurrencyManager manager = CurrencyManager;
            return manager != null && manager.Position >= 0 && manager.Position < manager.Count ? manager.Current : null;
        }

        public bool ExistSelectedRows()
        {
            CurrencyManager manager = CurrencyManager;
            if (manager == null)
                return false;
            for (int i = 0; i < manager.Count; i++)
            {
                if (IsSelected(i))
                    return true;
            }
            return false;
        }
    }
}
