/*
 * Lets a double-click inside the editor of the listed grid columns fill in the current date and
 * time when the editor holds no date. Each time the view shows an editor in a listed column, a
 * double-click handler is attached to that editor control. Dispose detaches the view-level handler
 * and drops the view reference.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewSetCurrentDateOnDoubleClickBehavior : IDisposable
    {
        private GridView gridView;
        private readonly string[] columnNames;
        private bool disposed;

        public GridViewSetCurrentDateOnDoubleClickBehavior(GridView gridView, params string[] columnNames)
        {
            this.gridView = gridView;
            this.columnNames = columnNames;
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            gridView.ShownEditor += GridView_ShownEditor;
        }

        private void UnsubscribeEvents()
        {
            gridView.ShownEditor -= GridView_ShownEditor;
        }

        /// <summary>
        /// ShownEditor fires each time an editor opens, so the column check is repeated for each
        /// open.
        /// </summary>
        private void GridView_ShownEditor(object sender, EventArgs e)
        {
            var gridView = (GridView)sender;
            if (columnNames.Contains(gridView.FocusedColumn.FieldName))
            {
                // The cast expects the active editor to be a WinForms Control.
                var control = (Control)gridView.ActiveEditor;
                // Removing before adding keeps a single subscription when the same editor control
                // is shown again.
                control.DoubleClick -= Editor_DoubleClick;
                control.DoubleClick += Editor_DoubleClick;
            }
        }
        private void Editor_DoubleClick(object sender, EventArgs e)
        {
            var baseEdit = (BaseEdit)sender;
            // The as-cast gives null for an empty value or for anything that is not a DateTime, so
            // only those are replaced; an existing date stays.
            if (!(baseEdit.EditValue as DateTime?).HasValue)
            {
                baseEdit.EditValue = DateTime.Now;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing runs only on an explicit Dispose; a repeated call or the finalizer path
        /// only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                UnsubscribeEvents();
                gridView = null;
            }
            disposed = true;
        }

        ~GridViewSetCurrentDateOnDoubleClickBehavior()
        {
            Dispose(disposing: false);
        }
    }
}
