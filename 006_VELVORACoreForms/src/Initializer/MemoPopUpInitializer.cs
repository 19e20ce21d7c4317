/*
 * Extends the context menu of a memo editor item with a large-window entry and a submenu of text
 * snippets read from files. Each time the menu is about to show, the zoom entry is added first.
 * The snippet submenu follows only if the Textbau folder under the base path exists and the
 * traversal yields entries. Either item is skipped when an item with the same caption is already
 * present. Choosing a snippet reads the file named by the item's Tag and pastes it into the owning
 * editor. The zoom entry edits the text in a maximized dialog and copies it back on OK.
 */
using VELVORA.Core.Contracts;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IO = System.IO;
using MultiLang;

namespace VELVORA.Core.Forms.Initializer
{
    public class MemoPopUpInitializer
    {
        private readonly RepositoryItemMemoEdit edit;
        private readonly IBasisPfad basisPfad;
        private readonly TraversableItemExtender traversableItemExtender = new TraversableItemExtender();

        public MemoPopUpInitializer(RepositoryItemMemoEdit edit, IBasisPfad basisPfad)
        {
            this.edit = edit;
            this.basisPfad = basisPfad;
            edit.BeforeShowMenu += MemoEditContextMenuBuilder;
        }

        private void MemoEditContextMenuBuilder(object sender, BeforeShowMenuEventArgs beforeShowMenuEventArgs)
        {
            AddZoomItem(beforeShowMenuEventArgs);
            var itemText = new DXSubMenuItem(ml.ml_string(1764, "Textbausteine")) { BeginGroup = true };
            if (!((DXSubMenuItem)beforeShowMenuEventArgs.Menu).Items.Cast<DXMenuItem>().Any(item => item.Caption.Equals(itemText.Caption)))
            {
                // The folder name is appended directly, so a Basispfad without a trailing
                // separator joins onto its last segment.
                var pathTextbau = this.basisPfad.Basispfad + "Textbau";
                // One extender is shared across menu openings, so its path and click handler are
                // set again before each reload.
                traversableItemExtender.Pfad = pathTextbau;
                traversableItemExtender.ClickEventHandler = OnClickText;
                if (System.IO.Directory.Exists(pathTextbau))
                {
                    traversableItemExtender.SetTraverse(itemText, true);
                    traversableItemExtender.Reload();
                    // A folder tree that yields no entries adds no submenu.
                    if (itemText.Items.Count > 0)
                    {
                        ((DXSubMenuItem)beforeShowMenuEventArgs.Menu).Items.Add(itemText);
                    }
                }
            }
        }

        private void AddZoomItem(BeforeShowMenuEventArgs beforeShowMenuEventArgs)
        {
            var itemZoom = new DXMenuItem(ml.ml_string(52, "in großem Fenster bearbeiten"), OnClickZoom) { BeginGroup = true };
            if (!((DXSubMenuItem)beforeShowMenuEventArgs.Menu).Items.Cast<DXMenuItem>().Any(item => item.Caption.Equals(itemZoom.Caption)))
            {
                ((DXSubMenuItem)beforeShowMenuEventArgs.Menu).Items.Add(itemZoom);
            }
        }

        private void OnClickText(object sender, EventArgs e)
        {
            if (((DXMenuItem)sender).Tag is string text)
            {
                // The file is read with Encoding.Default, the platform's default encoding, so
                // snippet files must be saved in that encoding.
                var reader = new System.IO.StreamReader(text, Encoding.Default);
                var content = reader.ReadToEnd();

                reader.Close();

                if (!string.IsNullOrEmpty(content))
                {
                    // Pasting goes through the clipboard, so the snippet replaces whatever the
                    // clipboard held and lands at the editor's caret, replacing any selection.
                    Clipboard.SetText(content);
                    edit.OwnerEdit.Paste();

                }
            }
        }

        private void OnClickZoom(object sender, EventArgs e)
        {
            TextEdit textEdit = edit.OwnerEdit;
            var form = ((Control)edit.OwnerEdit).FindForm();
            var memoEdit = new MemoEdit();
            var provider = new TextEditProvider(memoEdit, false, false);

            using (var _form = new XtraControlBox<string>("", provider, false, false))
            {
                _form.Icon = form.Icon;
                _form.Text = ml.ml_string(53, "Text bearbeiten");

                // Text and selection are copied when the dialog appears, so the large editor opens
                // at the same caret position as the small one.
                _form.Shown += (_, __) =>
                {
                    _form.WindowState = FormWindowState.Maximized;
                    memoEdit.EditValue = textEdit.EditValue;
                    memoEdit.SelectionStart = textEdit.SelectionStart;
                    memoEdit.SelectionLength = textEdit.SelectionLength;
                };

                var selectionStartNew = 0;
                var selectionLengthNew = 0;

                // Leave records the selection before the dialog closes. If the editor is never
                // left, the defaults of 0 put the caret at the start.
                memoEdit.Leave += (_, __) =>
                 {
                     selectionStartNew = memoEdit.SelectionStart;
                     selectionLengthNew = memoEdit.SelectionLength;
                 };

                if (_form.ShowDialog(form) == DialogResult.OK)
                {
                    var result = memoEdit.Text;
                    // An emptied text is stored as null rather than as an empty string.
                    textEdit.EditValue = result == string.Empty ? null : result;

                    if (result != null)
                    {
                        textEdit.SelectionStart = selectionStartNew;
                        textEdit.SelectionLength = selectionLengthNew;
                    }
                }
            }
        }
    }
}
