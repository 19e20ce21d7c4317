/*
 * Shows empty lookup cells of a grid view in a chosen fore colour. The cell's display text is
 * replaced by the column editor's NullText. The change applies only when the cell's real editor is
 * a LookUpEdit or SearchLookUpEdit repository item.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Drawing;

namespace VELVORA.Core.Forms.Initializer {
    public class ColorizeGridViewLookUpEditsIfEmptyInitializer {
        private readonly Color color;

        public ColorizeGridViewLookUpEditsIfEmptyInitializer(GridView gridview, Color color) {
            this.color = color;
            gridview.CustomDrawCell += gridView_CustomDrawCell;
        }

        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if (IsNullOrEmpty(e.CellValue)) {
                if (e.Column.RealColumnEdit is RepositoryItemLookUpEdit || e.Column.RealColumnEdit is RepositoryItemSearchLookUpEdit) {
                    e.DisplayText = e.Column.ColumnEdit.NullText;
                    e.Appearance.ForeColor = color;
                }
            }
        }

        private bool IsNullOrEmpty(object val) {
            // "Empty" covers null, DBNull, an empty string and a boxed int -1. Because Equals
            // compares types, a long -1 or a decimal -1 does not count as empty.
            return val == DBNull.Value || val == null || string.Empty.Equals(val) || (-1).Equals(val);
        }
    }
}
