/*
 * Fills a SearchLookUpEdit's find box with the editor's current text each time its popup opens,
 * with all of that text selected. The text travels through the repository item's Tag: at popup the
 * Tag is set to the editor's text, copied into an empty find box, and then cleared again. A
 * one-shot EditValueChanging handler then treats typing: if the user extends the prefilled text,
 * the prefix is stripped so only the new input stays; other edits reselect the text. The find box
 * itself is located through a delegate passed in by the caller.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;
using static VELVORA.Core.Forms.Editors.EditorWrapperControl;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Erweitert Logik an den <see cref="SearchLookUpEdit"/>.
    /// 
    /// Beim Öffnen des Popup soll immer ein Clear auf das FindEdit erfolgen.
    /// Allerdings soll ein <see cref="SearchLookUpEdit"/> mit vordefinierten Wert, 
    /// diesen Wert im Popup anzeigen.
    /// 
    /// Beim Popup wird immer der Wert des EditValue gesetzt.
    /// Interaktion über das FindEdit führt selbst die Filterung aus. 
    /// EditValue wird nicht geändert.
    /// </summary>
    internal class FindEditInSearchLookUpEdit
    {
        /// <summary>
        /// Lets the caller decide how the find box is found inside the popup form.
        /// </summary>
        private readonly Func<PopupSearchLookUpEditForm, TextEdit> getFindEdit;

        public FindEditInSearchLookUpEdit(RepositoryItemGridLookUpEditBase edit, Func<PopupSearchLookUpEditForm, TextEdit> getFindEdit)
        {
            this.getFindEdit = getFindEdit;
            // Only the Popup event is hooked; the instance lives as long as the item holds this
            // handler.
            edit.Popup += Edit_Popup_SetFindTextEditToEditText;
            
        }

        private void Edit_Popup_SetFindTextEditToEditText(object sender, EventArgs e)
        {
            if (!(sender is SearchLookUpEdit edit))
            {
                return;
            }

            // Order matters: the Tag is set from the text, used to fill the find box, then cleared
            // so the next popup starts fresh.
            KorrigiereEditTag(edit);
            SetFindEditToTextValue(edit);
            ClearFindEditTextToTag(edit);
        }


        private void SetFindEditToTextValue(SearchLookUpEdit edit) 
        {
            if (IsTextForFindEditEmpty(edit))
            {
                return;
            }

            PopupSearchLookUpEditForm popupForm = GetPopupSearchLookUpEditFormFrom(edit);
            SetFindEditToTextValue(edit, popupForm);
        }

        private PopupSearchLookUpEditForm GetPopupSearchLookUpEditFormFrom(SearchLookUpEdit edit) =>
            ((IPopupControl)edit)?.PopupWindow as PopupSearchLookUpEditForm;
        /// <summary>
        /// Falls durch Event-Reihenfolge ein nicht NULL Tag und NULL EditValue auftritt,
        /// wird das Tag geleert.
        /// </summary>
        /// <param name="edit"></param>
        private void KorrigiereEditTag(SearchLookUpEdit edit)
        {
            // A Tag that is set but not a string is dropped, so the next check writes the editor's
            // text into it.
            if(!IsTextForFindEditEmpty(edit) && GetFindEditTextFromTag(edit) == null)
            {
                ClearFindEditTextToTag(edit);
            }

            if (IsTextForFindEditEmpty(edit))
            {
                SetFindEditTextToTag(edit, edit.Text);
            }
        }

        private static object GetFindEditTag(SearchLookUpEdit edit) => edit.Properties.Tag;

        /// <summary>
        /// These helpers are public so other code can read or preset the find text kept in the Tag.
        /// </summary>
        public static void SetFindEditTextToTag(SearchLookUpEdit edit, string text) => edit.Properties.Tag = text;
        public static string GetFindEditTextFromTag(SearchLookUpEdit edit) => GetFindEditTag(edit) is string text ? text : null;
        public static void ClearFindEditTextToTag(SearchLookUpEdit edit) => SetFindEditTextToTag(edit, null);

        private static bool IsTextForFindEditEmpty(SearchLookUpEdit edit) => GetFindEditTag(edit) == null;
        private static bool ExistTextForFindEdit(SearchLookUpEdit edit) => GetFindEditTag(edit) is string;

        

        private void SetFindEditToTextValue(SearchLookUpEdit edit, PopupSearchLookUpEditForm popupForm)
        {
            if (popupForm == null)
            {
                return;
            }

            string editValue = GetFindEditTextFromTag(edit);

            SetFindEditToTextValue(edit, popupForm, editValue);
        }

        private void SetFindEditToTextValue(SearchLookUpEdit edit, PopupSearchLookUpEditForm popupForm, string text)
        {
            // Empty text leaves the find box as the user last had it.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            TextEdit findEdit = getFindEdit(popupForm);
            SelectAllTextInFindEdit(findEdit, edit, text);
        }

        private void SelectAllTextInFindEdit(TextEdit findEdit, SearchLookUpEdit edit, string editValue)
        {
            if (findEdit == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(editValue))
            {
                return;
            }

            // A find box that already has text is not overwritten.
            if (!string.IsNullOrEmpty(findEdit.EditValue as string))
            {
                return;
            }

            // Removing the handler before setting the value keeps this assignment from triggering
            // it; trailing spaces are trimmed from the text.
            RemoveSelectAllTextEventHandler(findEdit);
            findEdit.EditValue = editValue.TrimEnd();
            findEdit.EditValueChanging += Edit_EditValueChanged;
            SelectAllFindEditText(findEdit);

            

            void Edit_EditValueChanged(object sender, ChangingEventArgs e)
            {
                // The handler removes itself first, so it reacts only to the first change after
                // the popup opens.
                RemoveSelectAllTextEventHandler(findEdit);
                ChangingEventArgs changingEventArgs = e;

                HandleInput(changingEventArgs, edit, () => SelectAllFindEditText(findEdit), (findText) => {
                    ExtractUserInput(findEdit, changingEventArgs, findText);
                });
            }

            void RemoveSelectAllTextEventHandler(TextEdit textEdit)
            {
                textEdit.EditValueChanging -= Edit_EditValueChanged;
            }
        }

        private void ExtractUserInput(TextEdit findEdit, ChangingEventArgs changingEventArgs, string textBeforeEdit)
        {
            string newValue = (string)changingEventArgs.NewValue;
            // Example: with "abc" prefilled and the user typing "d" after it, "abcd" becomes "d";
            // a value that does not start with the prefix is left as is.
            if (newValue.StartsWith(textBeforeEdit))
            {
                int index = textBeforeEdit.Length;
                findEdit.EditValue = newValue.Substring(index);
            }
        }

        private void SelectAllFindEditText(TextEdit findEdit)
        {
            findEdit.SelectAll();
        }

        private void HandleInput(ChangingEventArgs changingEventArgs, SearchLookUpEdit edit, Action onSelectAll, Action<string> onInput)
        {
            // An empty old or new value, or one that does not extend the old text, reselects the
            // whole text instead of stripping a prefix.
            if ((string.IsNullOrEmpty(changingEventArgs.OldValue as string)) ||
                (string.IsNullOrEmpty(changingEventArgs.NewValue as string)) ||
                !((string)changingEventArgs.NewValue).StartsWith((string)changingEventArgs.OldValue))
            {
                onSelectAll?.Invoke();
            }
            else
            {
                string findText = edit.Text;
                // The editor's untrimmed text is the prefix checked here, so if it has trailing
                // spaces the trimmed find text will not start with it and nothing is stripped.
                if (((string)changingEventArgs.NewValue).StartsWith(findText))
                {
                    onInput?.Invoke(findText);
                }
            }
        }
    }
}
