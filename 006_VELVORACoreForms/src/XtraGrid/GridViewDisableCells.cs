/*
 * Greys out and locks grid cells that a subclass reports as disabled through IsCellDisabled.
 * Subscribe hooks cell drawing, editor opening and row deletion on a GridView, and removes each
 * handler before adding it so that repeated calls never attach one twice. All three handlers do
 * nothing while the column manager's table name is null or empty. Drawing and editing ask about a
 * single cell, while deletion asks about the row as a whole.
 */
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


namespace VELVORA.Core.Forms.XtraGrid
{
    public abstract class GridViewDisableCells
    {
        protected readonly AutoGridColumnManager autoGridColumnManager;


        public GridViewDisableCells(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        protected abstract bool IsCellDisabled(object row, string columnName);

        public void Subscribe(GridView view)
        {
            view.CustomDrawCell -= View_CustomDrawCell_DrawDisabled;
            view.CustomDrawCell += View_CustomDrawCell_DrawDisabled;

            view.ShowingEditor -= View_ShowingEditor_DisableEdit;
            view.ShowingEditor += View_ShowingEditor_DisableEdit;

            view.RowDeleting -= View_RowDeleting_NoDeleteWhenDisabled;
            view.RowDeleting += View_RowDeleting_NoDeleteWhenDisabled;
        }

        private void View_RowDeleting_NoDeleteWhenDisabled(object sender, RowDeletingEventArgs e)
        {
            if (e.Cancel == false && IsTabelleDefiniert())
            {
                var view = (GridView)sender;
                var row = view.GetRow(e.RowHandle);
                // Passing a null column name asks whether the whole row is disabled, and a
                // disabled row cancels the deletion.
                e.Cancel |= IsCellDisabled(row, null);
            }
        }

        private void View_CustomDrawCell_DrawDisabled(object sender, RowCellCustomDrawEventArgs e)
        {
            if (IsTabelleDefiniert())
            {
                var view = (GridView)sender;
                // The selection colour is checked first, so a disabled cell that is selected is
                // drawn as selected rather than read-only.
                if (view.IsCellSelected(e.RowHandle, e.Column))
                {
                    AppearanceHelper.SetSelectedColor(e.Appearance);
                }
                else if (IsCellReadonly(view, e.RowHandle, e.Column.FieldName))
                {
                    AppearanceHelper.SetReadOnlyColor(e.Appearance);
                }
            }
        }

        private void View_ShowingEditor_DisableEdit(object sender, CancelEventArgs e)
        {
            if (IsTabelleDefiniert())
            {
                var view = (GridView)sender;
                // With no focused column there is no cell to check, so the editor is allowed to
                // open.
                if (view.FocusedColumn is object)
                {
                    e.Cancel |= IsCellReadonly(view, view.FocusedRowHandle, view.FocusedColumn.FieldName);
                }
            }
        }

        private bool IsCellReadonly(GridView view, int rowHandle, string columnName)
        {
            var row = view.GetRow(rowHandle);
            // A row handle that yields no row object counts as editable, so IsCellDisabled never
            // receives a null row from here.
            return row is object ? IsCellDisabled(row, columnName) : false;
        }

        private bool IsTabelleDefiniert() => !String.IsNullOrEmpty(autoGridColumnManager.TabellenName);
    }
}
