/*
 * Decides whether a SearchLookUpEdit's find text is reset when its popup opens, using the
 * drop-down button's Tag as a marker. A key press marks the button with the constant, so a popup
 * opened from the keyboard keeps its find text. The static ShowPopup sets or clears the marker
 * explicitly before opening. On QueryPopUp the find text is reset only when the callback allows it
 * and the marker is absent, and the marker is then cleared so the next opening starts unmarked.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using System;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class ClearFindTextByClick {
        private const string OpenByStrgO = "StrgO";
        private readonly RepositoryItemPopupBase repository;
        /// <summary>
        /// Evaluated at every popup, so the decision to clear can change while the editor lives.
        /// </summary>
        private Func<bool> clearFilterActive;

        public ClearFindTextByClick(RepositoryItemPopupBase repository, Func<bool> clearFilterActive) {
            this.repository = repository;
            this.clearFilterActive = clearFilterActive;
            this.repository.QueryPopUp += Repository_QueryPopUp_ClearFilterEditForOpenByClick;
            this.repository.KeyDown += Repository_KeyDown_DoNotClearFindEdit;
        }

        private void Repository_KeyDown_DoNotClearFindEdit(object sender, KeyEventArgs e) {
            var button = GetComboEdit((PopupBaseEdit)sender);
            // Only an unmarked button is marked, so the Tag is set on the first key down after a
            // reset.
            if (button.Tag == null) {
                MarkForNotClear(button);
            }
        }

        private static void MarkForNotClear(EditorButton button) {
            button.Tag = OpenByStrgO;
        }

        private static void MarkForClear(EditorButton button) {
            button.Tag = null;
        }

        private void Repository_QueryPopUp_ClearFilterEditForOpenByClick(object sender, System.ComponentModel.CancelEventArgs e) {
            var editor = (sender as SearchLookUpEdit);
            // Other popup editors are ignored here, and their markers are also not reset by this
            // handler.
            if (editor == null) {
                return;
            }
            var button = GetComboEdit(editor);
            TryToClearFindFilter(editor, button);
            // Cleared after each popup of a search lookup, whether or not the find text was reset.
            MarkForClear(button);
        }


        private void TryToClearFindFilter(SearchLookUpEdit editor, EditorButton button) {
            // GetComboEdit returns null when the editor has no DropDown button, in which case
            // nothing is done.
            if (button == null) {
                return;
            }
            if (!clearFilterActive.Invoke()) {
                return;
            }
            if (IsPopupByStrOKeyPress(button)) {
                return;
            }
            TryToClearFindFilter(editor);
        }

        private bool IsPopupByStrOKeyPress(EditorButton button) {
            return OpenByStrgO.Equals(button.Tag);
        }

        private static void ShowPopupEditor(PopupBaseEdit editor) {
            editor.ShowPopup();
        }

        private void TryToClearFindFilter(SearchLookUpEdit editor) {
            // An empty text is stored only when GetFindEditTextFromTag returns null. Any stored
            // text, including an empty one, is kept.
            if (FindEditInSearchLookUpEdit.GetFindEditTextFromTag(editor) != null) {
                return;
            }
            FindEditInSearchLookUpEdit.SetFindEditTextToTag(editor, string.Empty);
        }

        /// <summary>
        /// The default true makes a programmatic opening keep the find text. Passing false lets the
        /// next QueryPopUp reset it.
        /// </summary>
        public static void ShowPopup(PopupBaseEdit edit, bool openedByStrgO = true) {
            var button = GetComboEdit(edit);
            if (openedByStrgO) {
                MarkForNotClear(button);
            } else {
                MarkForClear(button);
            }
            ShowPopupEditor(edit);
        }

        private static EditorButton GetComboEdit(PopupBaseEdit edit) {
            // Returns the first button of kind DropDown, or null if there is none.
            return edit.Properties.Buttons.FirstOrDefault(button => button.Kind == ButtonPredefines.DropDown);
        }
    }
}
