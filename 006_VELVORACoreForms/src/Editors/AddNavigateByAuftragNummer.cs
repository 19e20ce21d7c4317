/*
 * Adds delete, Redo and Undo buttons to a lookup editor and moves its value to the neighbouring
 * record, ordered by the Nummer column. The constructor adds the buttons at once or, if the editor
 * does not exist yet, when EditorCreated fires. A Redo or Undo click reads the current integer ID.
 * It then opens and cancels the popup so that the grid view exposes its DataView, and the Popup
 * handler finds the row before or after the current one. The new ID is written back through
 * BeginInvoke.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Data;

namespace VELVORA.Core.Forms.Editors;
public class AddNavigateByAuftragNummer {

    private EditorWrapperControl editorWrapperControl;
    public AddNavigateByAuftragNummer(EditorWrapperControl editorWrapperControl) {
        this.editorWrapperControl = editorWrapperControl;

        // The editor may be created later; until then Edit is null and AddArrowButtons could not
        // reach its Properties.
        if (editorWrapperControl.Edit == null) {
            editorWrapperControl.EditorCreated += (edit) => {
                AddArrowButtons();
            };
        }
        else {
            AddArrowButtons();
        }
    }

    private void AddArrowButtons() {
        // The editor must derive from ButtonEdit, and SetToNummer needs a SearchLookUpEdit, so
        // other editor types make these casts throw.
        var properties = ((ButtonEdit)editorWrapperControl.Edit).Properties;
        var buttonDeleteText = new EditorButton(ButtonPredefines.Delete);
        var buttonClearPrev = new EditorButton(ButtonPredefines.Redo, "vorherige Auftragnummer");
        var buttonClearNext = new EditorButton(ButtonPredefines.Undo, "nächste Auftragnummer");

        properties.Buttons.AddRange(new EditorButton[]{
            buttonDeleteText,
            buttonClearPrev,
            buttonClearNext,
        });
        properties.ButtonClick += Edit_ButtonClick_ForPrevOrNextAuftragsNummer;
    }

    private void Edit_ButtonClick_ForPrevOrNextAuftragsNummer(object sender, ButtonPressedEventArgs e) {
        var buttonKind = e.Button.Kind;
        // Only a boxed int counts; null or a value of any other type makes the click do nothing.
        var id = editorWrapperControl.EditValue as int?;
        if (!id.HasValue) {
            return;
        }
        if (buttonKind == ButtonPredefines.Redo) {
            PrevNummer(id.Value);
        }
        else if (buttonKind == ButtonPredefines.Undo) {
            NextNummer(id.Value);
        }
    }

    private void PrevNummer(int id) {
        SetToNummer(id, -1);
    }

    private void NextNummer(int id) {
        SetToNummer(id, +1);
    }

    private void SetToNummer(int id, int richtung) {
        var popup = (SearchLookUpEdit)editorWrapperControl.Edit;
        EventHandler onPopup = null;
        onPopup = (sender, e) => {
            //unSubscribe: prevent circular reference
            popup.Popup -= onPopup;
            var data = ((DataView)((DevExpress.XtraGrid.Views.Grid.GridView)popup.Properties.View).DataSource);
            if (data == null) {
                return;
            }
            // Copy of the popup's rows with the same row filter, sorted by ID so that Find can
            // locate the current record by its key.
            var sortedView = new DataView(data.Table, data.RowFilter, "ID ASC", data.RowStateFilter);
            var rowSort = sortedView.Find(id);
            var nummer = sortedView[rowSort]["Nummer"];
            // Limits the candidates to rows whose ABSCHNITT is null, and keeps any existing filter
            // by joining it in parentheses with AND.
            sortedView.RowFilter = string.IsNullOrWhiteSpace(sortedView.RowFilter) ? "ABSCHNITT IS NULL" : "(" + sortedView.RowFilter + ") AND ABSCHNITT IS NULL";
            sortedView.Sort = "Nummer ASC";
            rowSort = sortedView.Find(nummer);
            // Example: sorted Nummer values 100, 101, 105 with the current row at index 1;
            // richtung +1 gives index 2 and the ID of the 105 row, while -1 from index 0 gives -1,
            // which the range check drops.
            rowSort = rowSort < 0 ? -1 : rowSort + richtung;
            // If Find returns -1, the index stays invalid and nothing changes.
            if (rowSort >= 0 && rowSort < sortedView.Count) {
                var newId = (int)sortedView[rowSort]["ID"];
                if (newId > 0) {
                    // Posted to the message loop, so the value is set only after ShowPopup and
                    // CancelPopup have returned.
                    editorWrapperControl.BeginInvoke(new Action(() => {
                        editorWrapperControl.EditValue = newId;
                    }));
                }
            }
        };
        try {
            popup.Popup += onPopup;
            // Showing the popup fires the handler above, and cancelling closes it without
            // committing a value; the finally removes the handler even if the event never fired.
            popup.ShowPopup();
            popup.CancelPopup();
        }
        finally {
            popup.Popup -= onPopup;
        }
    }
}
