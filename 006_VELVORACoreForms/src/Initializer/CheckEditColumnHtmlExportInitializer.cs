/*
 * During printing, boolean grid columns are drawn through one shared text editor that shows
 * symbols instead of check boxes. The constructor creates that editor, attaches the
 * CustomRowCellEdit handler to each view currently in gridControl.Views, and centres the text of
 * boolean columns. The handler swaps the editor only while gridControl.IsPrinting is true, so the
 * on-screen grid is unchanged. Dispose() detaches the handler from the views and releases the grid
 * reference. The finalizer only sets the flag, so the handlers are detached only by an explicit
 * Dispose().
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;

namespace VELVORA.Core.Forms.Initializer {
    public class CheckEditColumnHtmlExportInitializer : IDisposable {
        /// <summary>
        /// One text editor is created per instance and shared by every boolean cell of every view
        /// while printing.
        /// </summary>
        private RepositoryItemTextEdit edit;
        private GridControl gridControl;
        private bool disposed;

        public CheckEditColumnHtmlExportInitializer(GridControl gridControl) {
            this.gridControl = gridControl;
            edit = new RepositoryItemTextEdit();
            edit.CustomDisplayText += Edit_CustomDisplayText;
            Init(gridControl);
        }

        private void Edit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) {
            // A null or DBNull value shows a box symbol, true shows a check mark, and false or any
            // non-bool value shows an empty string.
            e.DisplayText = e.Value == null || e.Value == DBNull.Value ? "▣" : (e.Value is bool && (bool)e.Value ? "✓" : "");
        }

        private void Init(GridControl gridControl) {
            foreach (GridView view in gridControl.Views) {
                Init(view);
            }
        }

        private void UnsubscribeViews() {
            foreach (GridView view in gridControl.Views) {
                view.CustomRowCellEdit -= GridView1_CustomRowCellEdit;
            }
        }

        private void Init(GridView view) {
            // Removing the handler before adding it keeps exactly one subscription if the same
            // view is initialised twice. Removing a handler that was never attached does nothing.
            view.CustomRowCellEdit -= GridView1_CustomRowCellEdit;
            view.CustomRowCellEdit += GridView1_CustomRowCellEdit;
            foreach (GridColumn column in view.Columns) {
                Init(column);
            }
        }

        private void Init(GridColumn column) {
            if (IsBoolean(column)) {
                column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                column.AppearanceCell.Options.UseTextOptions = true;
            }
        }

        private void GridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e) {
            // Outside printing the column keeps its normal editor, because e.RepositoryItem is
            // left untouched.
            if (gridControl.IsPrinting && IsBoolean(e.Column)) {
                e.RepositoryItem = edit;
            }
        }

        private bool IsBoolean(GridColumn column) {
            // Both bool and bool? columns count, so nullable columns with null values also get the
            // box symbol.
            return column.ColumnType == typeof(bool) || column.ColumnType == typeof(bool?);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            // When called from the finalizer (disposing false), views are not touched and the flag
            // is only set. A second Dispose() does nothing because disposed is already true.
            if (!disposed && disposing) {
                UnsubscribeViews();
                gridControl = null;
            }
            disposed = true;
        }

        ~CheckEditColumnHtmlExportInitializer() {
            Dispose(false);
        }
    }
}
