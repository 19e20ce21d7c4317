/*
 * Sorts the grid's bound DataView when a column header is clicked, cycling each column through
 * ascending, descending and back to the view's sort from before header sorting began. When the
 * table has the groupColumnName column, each row gets a group number in a helper column, and the
 * sort uses that number first so groups stay together. Combo-box columns are sorted by their
 * displayed text, which is copied into a "_$SORT" helper column. OnMouseUp chooses the column and
 * order, Sort applies them and records them, and Requery applies them again. Grid settings are
 * suppressed inside GBBasisListe, and tooltips come from the column style under the pointer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Contracts;


namespace VELVORA.GEObüro.Windows.Forms.Controls {


    public class GBGrid : ScrollableDataGrid, IToolTipData {


        /// <summary>
        /// True while Sort rewrites the helper columns and the view's sort, so code reacting to
        /// those data changes can check IsSorting.
        /// </summary>
        private bool isSorting = false;
        /// <summary>
        /// None means no header sort is in effect, and Sort then captures the view's current sort
        /// as the one to restore.
        /// </summary>
        private SortOrder lastSortOrder = SortOrder.None;
        private string lastSortedColumn = string.Empty;
        /// <summary>
        /// The view's Sort string from before header sorting began; choosing SortOrder.None applies
        /// it again.
        /// </summary>
        private string originalSort = string.Empty;
        /// <summary>
        /// Set only by header clicks in OnMouseUp, so Requery does nothing until a header has been
        /// clicked.
        /// </summary>
        private DataGridColumnStyle sortColumn =  null;

        /// <summary>
        /// If the table has this column, the data counts as grouped, and rows holding true or 1 in
        /// it end a group.
        /// </summary>
        private string groupColumnName = "_IsSumme";
        /// <summary>
        /// Helper int column that Sort fills with group numbers and puts first in the sort
        /// expression.
        /// </summary>
        private string sortGroupColumnName = "_$GROUP";

        #region Properties
        public SortOrder LastSortOrder {
            get { return lastSortOrder;}
        }
        public string LastSortedColumn {
            get { return lastSortedColumn;}
        }
        public bool IsSorting {
            get { return isSorting;}
        }
        public override object Settings
        {
            set
            {
                if (Parent is GBBasisListe)
                {
                    // the grid settings are handeled by the parent control - therefore we ignore them here
                    base.Settings = null;
                    return;
                }
                else
                {
                    base.Settings = value;
                }
            }
            get
            {
                if (Parent is GBBasisListe)
                {
                    // the grid settings are handeled by the parent control - therefore we ignore them here
                    return null;
                }
                else
                {
                    return base.Settings;
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// True only when the grid is bound to a DataView whose table has the groupColumnName
        /// column; any other binding counts as ungrouped.
        /// </summary>
        protected bool isGroupedData() {
            bool retVal = false;

            if (this.ListManager != null) {
                System.Data.DataView view = this.ListManager.List as System.Data.DataView;
                if (view != null) {
                    retVal = view.Table.Columns.Contains(groupColumnName);
                }
            }

            return retVal;
        }
        /// <summary>
        /// Applies the last header-click sort again, rebuilding the helper columns from the current
        /// rows.
        /// </summary>
        public void Requery() {
            if (sortColumn != null)
                Sort(sortColumn, lastSortOrder);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the grid is about to sort
        /// </summary>
        public event System.ComponentModel.CancelEventHandler Sorting;
        /// <summary>
        /// Sorts the grid by on column
        /// </summary>
        public void Sort(DataGridColumnStyle cs, SortOrder sortorder) {

            // Only DataView-bound grids can be sorted; other lists are left as they are.
            if (this.ListManager == null || !(ListManager.List is System.Data.DataView))
                return;
            // If a Sorting handler sets Cancel, the sort stops here before anything is changed.
            if (OnSorting())
                return;
            
            System.Data.DataView view = (System.Data.DataView)this.ListManager.List;
            System.Data.DataTable table = view.Table;

            // Captured only while no header sort is active, so after Ascending and then Descending
            // the saved value is still the sort from before the first click.
            if (lastSortOrder == SortOrder.None) {
                originalSort = view.Sort;
            }

            if (!table.Columns.Contains(cs.MappingName))
                return;

            string sort = string.Empty;
            isSorting = true;
            
            if (sortorder == SortOrder.None) {
                sort = originalSort;
            }
            else {
                
                bool atRowModified = false;
                DataRowCollection rows = table.Rows;
                // Looks for any row that is not Unchanged and stops at the first one; the result
                // decides later whether AcceptChanges may run.
                for (int i = 0; i < rows.Count && !atRowModified; atRowModified = rows[i].RowState != DataRowState.Unchanged, i++);

                bool isGrouped = isGroupedData();

                // Suspends notifications, index maintenance and constraints while the helper
                // columns are written row by row.
                table.BeginLoadData();

                if (isGrouped) {
                    if (!table.Columns.Contains(sortGroupColumnName)) {
                        table.Columns.Add(sortGroupColumnName, typeof(int));
                    }
                    // The helper column must be writable, because writing to a read-only column
                    // below would throw.
                    table.Columns[sortGroupColumnName].ReadOnly = false;
                    
                    int glc = 0;

                    // Example: rows A, B, marker M1, C, marker M2 get 0, 0, 1, 2, 3. Each group's
                    // rows therefore sort before its marker, groups keep their order, and the
                    // chosen column orders rows only within a group. Deleted rows are skipped
                    // because writing to them throws.
                    foreach (DataRow dr in table.Rows) {
                        if (dr.RowState != DataRowState.Deleted) {
                            // 1.Equals matches only a boxed int 1, so a 1 stored in another
                            // numeric type does not count as a marker.
                            if (true.Equals(dr[groupColumnName]) || 1.Equals(dr[groupColumnName])) {
                                glc++;
                                dr[sortGroupColumnName] = glc;
                                glc++;
                            }
                            else {
                                dr[sortGroupColumnName] = glc;
                            }
                        }
                    }
                    // sort is empty at this point, so the final expression reads like "_$GROUP,
                    // Name ASC".
                    sort += sortGroupColumnName + ", ";
                }

                string colName = cs.MappingName;

                // A combo-box column stores keys, so its displayed text is copied into a "_$SORT"
                // helper column and the sort uses that column instead of the stored values.
                if ((cs is GBDataGridComboBoxColumn) && table.Rows.Count > 0) {
                    colName = "_$SORT";
                    if (!table.Columns.Contains(colName))
                        table.Columns.Add(colName, typeof(string));
                    table.Columns[colName].Caption = cs.MappingName;
                    GEObüroComboBox combo = (GEObüroComboBox)((GBDataGridComboBoxColumn)cs).Control;
                    // Collects each distinct non-null stored value that the combo's Displaytable
                    // does not know yet, so MergeDisplayTable can add them before Value2Text
                    // translates every row.
                    SortedList newValues = new SortedList(table.Rows.Count);
                    foreach (DataRow dr in table.Rows) {
                        if (dr.RowState != DataRowState.Deleted
                            && !(dr[cs.MappingName] is System.DBNull)
                            && !combo.Displaytable.ContainsKey(dr[cs.MappingName])
                            && !newValues.Contains(dr[cs.MappingName])) {
                            newValues.Add(dr[cs.MappingName], null);
                        }
                    }

                    combo.MergeDisplayTable(newValues);
                    table.Columns[colName].ReadOnly = false;

                    foreach (DataRow dr in table.Rows) {
                        if (dr.RowState != DataRowState.Deleted) {
                            object v = dr[cs.MappingName];
                            // DBNull is kept as it is instead of being passed to Value2Text.
                            dr[colName] = (v == System.DBNull.Value) ? v : combo.Value2Text(dr[cs.MappingName]);
                        }
                    }
                }

                sort += colName + (sortorder == SortOrder.Descending ? " DESC" : " ASC");


                // If every row was unchanged before the sort, committing clears the row states
                // raised by the helper-column writes. If some rows already had edits,
                // AcceptChanges is skipped so those edits stay pending.
                if (!atRowModified)
                    table.AcceptChanges();

                table.EndLoadData();
            }
            // For SortOrder.None this restores originalSort and leaves any helper columns in the
            // table.
            view.Sort = sort;
            lastSortedColumn = cs.MappingName;
            lastSortOrder = sortorder;
            isSorting = false;
        }

        /// <summary>
        /// Raises Sorting with a fresh CancelEventArgs and returns its Cancel flag, which is false
        /// when no handler is attached.
        /// </summary>
        protected virtual bool OnSorting() {
            CancelEventArgs e = new CancelEventArgs();
            if (Sorting != null) {
                Sorting(this,e);
            }
            return e.Cancel;
        }
        #endregion

        #region overrides
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            // Handles a left-button release whose press hit a column header, provided that the
            // first table style allows sorting and mouseDownCol is negative; every other release
            // goes to the base class.
            if (_htiMouseDown != null && mouseDownCol < 0
                    && _htiMouseDown.Type == DataGrid.HitTestType.ColumnHeader
                    && e.Button == MouseButtons.Left
                    && this.TableStyles.Count > 0
                    && this.TableStyles[0].AllowSorting) {
                
                sortColumn = this.TableStyles[0].GridColumnStyles[_htiMouseDown.Column];

                SortOrder sortorder = SortOrder.Ascending;

                if (sortColumn.MappingName == LastSortedColumn) {
                    // Clicking the same column again cycles Ascending, Descending, None and back
                    // to Ascending; a different column always starts at Ascending.
                    sortorder = (lastSortOrder == SortOrder.Ascending) ? SortOrder.Descending : ((lastSortOrder == SortOrder.Descending) ? SortOrder.None : SortOrder.Ascending);
                }
                
                Sort(sortColumn, sortorder);
                lastSortedColumn = sortColumn.MappingName;
                lastSortOrder = sortorder;
                // Clearing the stored hit test consumes the click, and base.OnMouseUp is not
                // called for it.
                _htiMouseDown = null;
            }
            else {
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// After the base class moves a row, the view's sort is cleared so it does not reorder the
        /// row's new position.
        /// </summary>
        protected override void OnRowMoved(DataRow row, int fromRow, int toRow) {
            base.OnRowMoved(row, fromRow, toRow);
            ((System.Data.DataView)this.ListManager.List).Sort = string.Empty;
        }

        #endregion

        #region IToolTipData Members
        /// <summary>
        /// The point is in screen coordinates and is converted for the hit test; outside a
        /// CustomDataGridColumnStyle column the size is 0 by 0.
        /// </summary>
        public System.Drawing.Size GetSize(System.Drawing.Point pt) {
            System.Drawing.Size sz = new System.Drawing.Size(0,0);

            if (TableStyles.Count > 0) {
                System.Drawing.Point p = PointToClient(pt);
                int ci = HitTest(p).Column;
                DataGridTableStyle dgts = TableStyles[0];
                if (ci < dgts.GridColumnStyles.Count && ci > -1) {
                    CustomDataGridColumnStyle cdgc = dgts.GridColumnStyles[ci] as CustomDataGridColumnStyle;
                    if (cdgc != null) {
                        sz = cdgc.GetCellSize();
                    }
                }
            }
            return sz;
        }
        
        /// <summary>
        /// A row of -1 with a valid column, as on a column header, gives the header text. A cell
        /// gives the column's cell tooltip only while its editing control is hidden; otherwise the
        /// text is empty.
        /// </summary>
        public string GetToolTipText(System.Drawing.Point pt) {
            string tt = string.Empty;

            if (TableStyles.Count > 0) {
                DataGridTableStyle dgts = TableStyles[0];
                System.Drawing.Point p = PointToClient(pt);
                DataGrid.HitTestInfo hti = this.HitTest(p);
                int ci = hti.Column;
                if (dgts != null && ci < dgts.GridColumnStyles.Count && ci > -1) {
                    CustomDataGridColumnStyle cdgc = dgts.GridColumnStyles[ci] as CustomDataGridColumnStyle;
                    if (cdgc != null) {
                        int rowNum = hti.Row;
                        if (rowNum > -1) {
                            if (!(cdgc.Control.Visible)) {
                                // The cell tooltip receives the original screen point, not the
                                // converted client point.
                                tt = cdgc.GetCellToolTipText(pt, hti.Row);
                            }
                        }
                        else {
                            tt = cdgc.HeaderText;
                        }
                    }
                }
            }

            return tt;
        }
        #endregion
    }
}
