/*
 * Adds Ctrl+C and Ctrl+V handling to a search lookup editor. Ctrl+C copies the trimmed display
 * text of the current EditValue to the clipboard. Ctrl+V reads clipboard text, stores it as the
 * editor's find text and opens the popup. One constructor takes a repository item and uses
 * ClipboardAccess; the other takes an editor and a clipboard that is passed in.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class CopyAndPasteIntoSearchLookUpEdit
    {
        private readonly IClipboard clipboard;

        public CopyAndPasteIntoSearchLookUpEdit(RepositoryItemSearchLookUpEdit edit)
        {
            this.clipboard = new ClipboardAccess();

            edit.KeyDown += Edit_KeyDown_CopyTextIntoClipboard;
        }

        public CopyAndPasteIntoSearchLookUpEdit(SearchLookUpEdit edit, IClipboard clipboard)
        {
            this.clipboard = clipboard;

            edit.KeyDown += Edit_KeyDown_CopyTextIntoClipboard;
        }

        private void Edit_KeyDown_CopyTextIntoClipboard(object sender, KeyEventArgs e)
        {
            // Without Control held the handler returns, so plain C and V keys type normally.
            if (!e.Control) return;

            if (e.KeyCode == Keys.C)
            {
                var edit = (SearchLookUpEdit)sender;
                var chosenId = edit.EditValue;
                var text = GetDisplayText(edit, chosenId);

                var preparedText = PrepareTextForClipboard(text);

                clipboard.SetDataObject(preparedText, true);
            }

            if (e.KeyCode == Keys.V)
            {
                var edit = (SearchLookUpEdit)sender;
                var pastedText = GetTextFromClipboard();

                // The find text is stored before ShowPopup so that it is in place when the popup
                // opens.
                VorbelegungDesFindTextEdits(pastedText, edit);

                ClearFindTextByClick.ShowPopup(edit, true);
            }
        }

        private string PrepareTextForClipboard(string text)
        {
            // Removes surrounding whitespace; a null display text stays null.
            return text?.Trim();
        }

        private string GetDisplayText(SearchLookUpEdit edit, object editValue)
        {
            return edit.Properties.GetDisplayText(editValue);
        }

        private string GetTextFromClipboard()
        {
            return (string)clipboard.GetData(DataFormats.Text);
        }

        private void VorbelegungDesFindTextEdits(string findText, SearchLookUpEdit edit)
        {
            FindEditInSearchLookUpEdit.SetFindEditTextToTag(edit, findText);
        }
    }
}
