/*
 * Controls when a popup editor's drop-down may open and whether a search lookup's find text is
 * reset on opening. Key presses and combo button clicks grant a one-shot CanOpenPopup permission,
 * which the QueryPopUp handler consumes; while Active, queries without that permission are
 * cancelled. The combo button's Tag carries a StrgO marker for openings from the keyboard or from
 * ShowPopup. Only openings without the marker store an empty find text.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using System;
using System.ComponentModel;
using System.Linq;
 
namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlClearFindTextByClick
    {
        private const string OpenByStrgO = "StrgO";
        /// <summary>
        /// One-shot permission: set by key down and by combo clicks, used up by the next query that
        /// passes, and dropped on Leave.
        /// </summary>
        private bool CanOpenPopup;
        private readonly RepositoryItemPopupBase repository;

        public GridControlClearFindTextByClick(RepositoryItemPopupBase repository)
        {
            this.repository = repository;

            // Going through the setter, not just the field initializer, is what applies
            // ShowDropDown.DoubleClick to the repository item.
            Active = true; // wichtig für Suche mit den Pfeiltasten

            this.repository.QueryPopUp += Properties_QueryPopUp_PreventOpening;
            this.repository.QueryPopUp += Repository_QueryPopUp_ClearFilterEditForOpenByClick;
            this.repository.ButtonClick += Properties_ButtonClick;
            this.repository.Leave += (_, __) => CanOpenPopup = false;
            this.repository.KeyDown += Repository_KeyDown_OpenPopup;
            this.repository.KeyDown += Repository_KeyDown_DoNotClearFindEdit;

        }
        private void Repository_KeyDown_DoNotClearFindEdit(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Marks the button only when it has no tag yet, so the marker stays until
            // Properties_ButtonClick clears it.
            var button = GetComboEdit((PopupBaseEdit)sender);
            if (button.Tag == null)
            {
                button.Tag = OpenByStrgO;
            }
        }

        private void Repository_KeyDown_OpenPopup(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CanOpenPopup = true;
        }

        private void Repository_QueryPopUp_ClearFilterEditForOpenByClick(object sender, CancelEventArgs e)
        {
            if (!(sender is SearchLookUpEdit editor))
                return;

            var button = GetComboEdit(editor);
            TryToClearFindFilter(editor, button);
        }

        private void TryToClearFindFilter(SearchLookUpEdit editor, EditorButton button)
        {
            if (button == null)
                return;

            if (IsPopupByClick(button))
            {
                TryToClearFindFilter(editor);
            }
        }

        private bool IsPopupByClick(EditorButton button)
        {
            // Any other tag, null included, counts as an opening by click.
            return OpenByStrgO.Equals(button.Tag) == false;
        }

        protected void Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Combo)
            {
                try
                {
                    CanOpenPopup = true;
                    var editor = (PopupBaseEdit)sender;
                    ShowPopupEditor(editor);
                }
                finally
                {
                    // Runs after ShowPopupEditor returns, so the marker is cleared only after the
                    // popup was requested.
                    e.Button.Tag = null;
                }
            }
        }

        private void ShowPopupEditor(PopupBaseEdit editor)
        {
            editor.ShowPopup();
        }

        private void TryToClearFindFilter(SearchLookUpEdit editor)
        {
            // A find text already stored in the tag is kept; only an editor without one gets an
            // empty string.
            if (FindEditInSearchLookUpEdit.GetFindEditTextFromTag(editor) != null)
                return;

            FindEditInSearchLookUpEdit.SetFindEditTextToTag(editor, string.Empty);
        }

        private void Properties_QueryPopUp_PreventOpening(object sender, CancelEventArgs e)
        {
            // When inactive, every query passes. When active, only a pending permission lets a
            // query pass. Either way, a passing query uses the permission up.
            if (!CanOpenPopup && Active)
            {
                e.Cancel = true;
            }
            else
            {
                CanOpenPopup = false;
            }
        }

        private bool active = true;
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;

                if (active)
                {
                    repository.ShowDropDown = ShowDropDown.DoubleClick;
                }
                else
                {
                    repository.ShowDropDown = ShowDropDown.SingleClick;
                }
            }
        }

        public static void ShowPopup(PopupBaseEdit edit, bool openedByStrgO = true)
        {
            var comboEdit = GetComboEdit(edit);
            if (comboEdit != null)
            {
                // With the default value, the marker is set before the simulated click, so this
                // opening keeps the find text; passing false treats the opening like a mouse
                // click.
                if (openedByStrgO)
                    comboEdit.Tag = OpenByStrgO;

                edit.PerformClick(comboEdit);
            }
        }

        private static EditorButton GetComboEdit(PopupBaseEdit edit)
        {
            return edit.Properties.Buttons.FirstOrDefault(button => button.Kind == ButtonPredefines.Combo);
        }
    }
}
