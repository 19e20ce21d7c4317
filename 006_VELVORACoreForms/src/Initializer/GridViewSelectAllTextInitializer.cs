/*
 * Prepares the text of a grid cell editor on the first mouse-up after the editor opens: memo
 * editors get the caret at the start, and other text editors get all their text selected.
 * ShownEditor attaches a MouseUp handler only for columns whose real editor is a text edit. That
 * handler detaches itself and queues the matching action.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewSelectAllTextInitializer
    {
        public GridViewSelectAllTextInitializer(GridView gridView)
        {
            gridView.ShownEditor += GridView_ShownEditor;
        }

        private void GridView_ShownEditor(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;

            if (ShouldSelectAllText(view))
            {
                // The handler is attached each time an editor is shown and removes itself on the
                // first mouse-up.
                view.ActiveEditor.MouseUp += ActiveEditor_MouseUp;
            }
        }

        /// <summary>
        /// RealColumnEdit is checked, so this also covers columns that use the grid's default text
        /// editor.
        /// </summary>
        private bool ShouldSelectAllText(GridView view) => view.FocusedColumn.RealColumnEdit is RepositoryItemTextEdit;

        private void ActiveEditor_MouseUp(object sender, MouseEventArgs e)
        {
            var edit = sender as TextEdit;
            PrepareEdit(edit);
        }

        private void PrepareEdit(TextEdit edit)
        {
            if (edit == null)
            {
                return;
            }

            // Detached before acting, so later clicks place the caret normally.
            edit.MouseUp -= ActiveEditor_MouseUp;

            OnEdit(edit, () =>
            {
                SetCaretOnTextStart(edit);
            },
            () =>
            {
                SelectAllText(edit);
            }
            );

        }

        private void SelectAllText(TextEdit edit)
        {
            edit.SelectAll();
        }

        private void SetCaretOnTextStart(TextEdit edit)
        {
            edit.Select(0, 0);
        }

        private void OnEdit(BaseEdit edit, Action onTextfeld, Action onZahlenfeld)
        {
            // BeginInvoke queues the action on the editor's message loop, so it runs after the
            // current mouse handling. MemoEdit gets the first action, and every other editor gets
            // the second.
            if (edit is MemoEdit)
            {
                edit.BeginInvoke(onTextfeld);
            }
            else
            {
                edit.BeginInvoke(onZahlenfeld);
            }
        }
    }
}
