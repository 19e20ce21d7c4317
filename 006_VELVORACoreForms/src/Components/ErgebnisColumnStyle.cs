/*
 * Turns cells that are read-only or blocked by BeforeEdit into links. Hovering shows a hand
 * cursor. A left mouse-up raises Selected with the mapping name, cut at '#', and the int key from
 * the hidden "_"+MappingName column of the grid's current row. The mouse handlers move when the
 * column is attached to another grid and are removed on dispose. MouseDown records the row under
 * the pointer, and MouseUp acts only if that row is non-negative and the pointer is in the column.
 */
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using System;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// Summary description for ErgebnisColumnStyle.
    /// </summary>
    public class ErgebnisColumnStyle : CustomDataGridColumnStyle
    {
        /// <summary>
        /// When set, a click later than the system double-click interval after the last timing
        /// start only restarts timing; a second click within the interval raises Selected.
        /// </summary>
        public bool ÖffnenMitDoppelklick;
        public event SelectEventHandler Selected;

        protected void OnSelected(SelectEventArgs e)
        {
            if (Selected != null)
                Selected(this, e);
        }

        /// <summary>
        /// Acts only when the new grid differs from the editor's current parent: handlers leave the
        /// old CustomDataGrid, and the new grid, which must be a CustomDataGrid, receives them.
        /// </summary>
        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
        {
            if (this.Control.Parent != value)
            {
                CustomDataGrid grid = this.Control.Parent as CustomDataGrid;
                if (grid != null)
                {
                    deinstallEventHandlers(grid);
                }
                grid = (CustomDataGrid)value;
                installEventHandlers(grid);
                base.SetDataGridInColumn(value);
            }
        }

        private void installEventHandlers(CustomDataGrid grid)
        {
            grid.MouseEnterCell += new CustomDataGrid.GridMouseEventHandler(grid_MouseEnterCell);
            grid.MouseLeaveCell += new CustomDataGrid.GridMouseEventHandler(grid_MouseLeaveCell);
            grid.MouseUp += new MouseEventHandler(grid_MouseUp);
            grid.MouseDown += new MouseEventHandler(grid_MouseDown);
        }

        private void deinstallEventHandlers(CustomDataGrid grid)
        {
            grid.MouseEnterCell -= new CustomDataGrid.GridMouseEventHandler(grid_MouseEnterCell);
            grid.MouseLeaveCell -= new CustomDataGrid.GridMouseEventHandler(grid_MouseLeaveCell);
            grid.MouseUp -= new MouseEventHandler(grid_MouseUp);
            grid.MouseDown -= new MouseEventHandler(grid_MouseDown);
        }

        private void grid_MouseEnterCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs e)
        {
            // Matches this column's index and a non-negative hit row; the hand appears only when
            // the row is in range and the cell is not editable.
            if (DataGridTableStyle.GridColumnStyles.IndexOf(this) == e.hti.Column && e.hti.Row >= 0)
            {
                int n = sender.GetTableRowNumber(e.hti.Row);
                if (n < sender.CurrencyManager.Count)
                {
                    if (this.ReadOnly || OnBeforeEdit(sender.CurrencyManager.List[n]))
                    {
                        sender.Parent.Cursor = System.Windows.Forms.Cursors.Hand;
                        incolumn = true;
                    }
                }
            }
        }

        private void grid_MouseLeaveCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs e)
        {
            // Any row in this column restores the default cursor and ends the in-column state.
            if (DataGridTableStyle.GridColumnStyles.IndexOf(this) == e.hti.Column)
            {
                sender.Parent.Cursor = System.Windows.Forms.Cursors.Default;
                incolumn = false;
            }
        }

        private void grid_MouseUp(object sender, MouseEventArgs e)
        {
            if (incolumn)
            {
                if (clickedDownRow >= 0 && e.Button == MouseButtons.Left)
                {
                    CustomDataGrid grid = sender as CustomDataGrid;
                    // The key is read from the grid's current row, not from the recorded
                    // mouse-down row, and Selected fires only for int keys.
                    System.Data.DataRowView drv = (System.Data.DataRowView)grid.CurrencyManager.List[grid.CurrentRow];
                    object PK = drv["_" + this.MappingName];
                    if (PK is int)
                    {
                        // important to be able to remove # and all numbers 
                        var s = this.MappingName;
                        // "Artikel#3" becomes "Artikel"; a '#' at index 0 is left in place so the
                        // name never ends up empty.
                        var idx = s.IndexOf('#');
                        if (idx > 0)  // keep at least one char !!!
                        {
                            s = s.Substring(0, idx);
                        }
                        // firstClickTime starts at DateTime.MinValue, so in double-click mode the
                        // first click always only starts timing.
                        if ( this.ÖffnenMitDoppelklick && firstClickTime.AddMilliseconds(SystemInformation.DoubleClickTime) < DateTime.Now )
                        {
                            firstClickTime = DateTime.Now ;
                            return;
                        }
                        OnSelected(new SelectEventArgs(s, (int)PK));
                    }
                }
            }
        }

        private void grid_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the hit row of the editor's parent grid while the pointer is in this column;
            // in any other case it stores -1, which blocks MouseUp.
            CustomDataGrid grid = this.Control.Parent as CustomDataGrid;
            if ((grid != null) && (grid.Hti != null) && incolumn)
            {
                clickedDownRow = grid.Hti.Row;
            }
            else
            {
                clickedDownRow = -1;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The editor's parent must be a CustomDataGrid here so its mouse handlers can be
            // removed.
            if (disposing && this.edit.Parent != null)
            {
                CustomDataGrid grid = (CustomDataGrid)this.edit.Parent;
                deinstallEventHandlers(grid);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// -1 means no valid mouse-down in this column.
        /// </summary>
        private int clickedDownRow = -1;
        private bool incolumn;
        private DateTime firstClickTime;
    }
}
