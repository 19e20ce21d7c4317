/*
 * Shows a text editor's NullValuePrompt in gray for empty grid cells. CustomColumnDisplayText
 * replaces the display text and RowCellStyle grays the color. Both decide through
 * GetEditItemNullValuePrompt, so the text and the color always match.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewShowNullValuePromptInitializer
    {
        private readonly GridView view;

        public GridViewShowNullValuePromptInitializer(GridView view)
        {
            this.view = view;
            this.view.CustomColumnDisplayText += gridView_CustomColumnDisplayText;
            this.view.RowCellStyle += View_RowCellStyle;
        }

        private void View_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // ColumnEdit is checked rather than the default editor, so only columns with an
            // explicitly assigned text repository item show a prompt.
            var prompt = GetEditItemNullValuePrompt(e.Column.ColumnEdit, e.CellValue);
            if (prompt != null)
            {
                e.Appearance.Options.UseForeColor = true;
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        private void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var prompt = GetEditItemNullValuePrompt(e.Column.ColumnEdit, e.Value);
            if (prompt != null)
            {
                e.DisplayText = prompt;
            }
        }

        private string GetEditItemNullValuePrompt(RepositoryItem columnEdit, object cellValue)
        {
            // A prompt is always returned for null or DBNull, and for an empty string only when
            // NullValuePromptShowForEmptyValue is set. For example, an empty string with that flag
            // off keeps its normal text and color.
            if (columnEdit is RepositoryItemTextEdit textBox
                && !string.IsNullOrEmpty((textBox).NullValuePrompt)
                && (cellValue == null
                    || cellValue == System.DBNull.Value
                    || cellValue.ToString() == string.Empty && textBox.NullValuePromptShowForEmptyValue)
                )
            {
                return textBox.NullValuePrompt;
            }
            return null;
        }
    }
}
