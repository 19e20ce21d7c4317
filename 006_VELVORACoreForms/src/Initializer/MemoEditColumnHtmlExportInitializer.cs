/*
 * Makes text-like grid columns display through memo editors and caps their width. The constructor
 * walks every view of the grid once. For each view it removes and then re-adds the
 * CustomRowCellEdit handler, so each view carries the handler only once, and it sets MaxWidth to
 * 400 on qualifying columns. For each qualifying cell, the handler swaps in a new
 * RepositoryItemMemoEdit that still shows the text the column's original editor would display.
 * Dispose detaches the handler from the views that are present at that time.
 */
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer
{
    public class MemoEditColumnHtmlExportInitializer:IDisposable
    {
        private GridControl gridControl;
        private bool disposed;

        public MemoEditColumnHtmlExportInitializer(GridControl gridControl)
        {
            this.gridControl = gridControl;
            InitEventsAndColumns();
        }

        private void InitEventsAndColumns()
        {
            foreach (GridView view in gridControl.Views)
            {
                UnsubscribeViews(view);
                SubscribeViews(view);
                InitColumns(view);
            }
        }

        private void UnsubscribeEvents()
        {
            foreach (GridView view in gridControl.Views)
            {
                UnsubscribeViews(view);
            }
        }

        private void UnsubscribeViews(GridView view)
        {
            view.CustomRowCellEdit -= View_CustomRowCellEdit;
        }

        private void SubscribeViews(GridView view)
        {
            view.CustomRowCellEdit += View_CustomRowCellEdit;
        }
        
        private void InitColumns(GridView view)
        {
            foreach (GridColumn column in view.Columns)
            {
                InitColumn(column);
            }
        }

        private void InitColumn(GridColumn column)
        {
            if (IsColumnRepositoryItemTextEditOrStringColumn(column))
            {
                column.MaxWidth = 400;
            }
        }

        private void View_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (!IsColumnRepositoryItemTextEditOrStringColumn(e.Column))
            {
                return;
            }
            // Keeps the cell's current editor so the closure below can still format values through
            // it after the swap.
            var columnRepositoryItem = e.RepositoryItem;
            // A new memo item is created on every edit request, one per cell.
            var newRepositoryItem = new RepositoryItemMemoEdit();
            newRepositoryItem.CustomDisplayText += (_, args)  =>
                    {
                        // Null and DBNull keep the memo editor's default display text.
                        if (args.Value == null || args.Value is DBNull)
                        {
                            return;
                        }
                        var repositoryText = columnRepositoryItem?.GetDisplayText(args.Value);
                        var origin = args.Value as string;
                        // The original editor's display text wins. Without one, the raw string is
                        // shown, and a non-string value with no original editor sets DisplayText
                        // to null.
                        args.DisplayText = repositoryText ?? origin;
                    }
                ;
            e.RepositoryItem = newRepositoryItem;
        }

        /// <summary>
        /// A column qualifies when its editor is a RepositoryItemTextEdit or a derived type, or
        /// when it is a string column with no editor assigned. A string column with some other
        /// editor does not qualify.
        /// </summary>
        private bool IsColumnRepositoryItemTextEditOrStringColumn(GridColumn column) => column.ColumnEdit is RepositoryItemTextEdit || IsStringColumn(column);

        private bool IsStringColumn(GridColumn column) => column.ColumnType == typeof(string) && column.ColumnEdit==null;

        public void Dispose()
        {  
            Dispose(true);  
            GC.SuppressFinalize(this);  
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose call unsubscribes and drops the grid reference; the
            // finalizer path touches no managed objects.
            if (!disposed)
            {  
                if (disposing) 
                {  
                    UnsubscribeEvents();
                    gridControl = null;
                }
            }
            disposed = true;
        }

        ~MemoEditColumnHtmlExportInitializer()  
        {  
            Dispose(false); 
        }
    }
}
