/*
 * Hooks into each in-place memo editor a grid view shows. It creates a MemoPopUpInitializer for
 * the editor's properties with the shared BasisPfad and, when ReturnTabTranslation is set, watches
 * Return keys. A Return as the first key is passed to the editor only when SelectionLength is
 * zero. A second Return in a row is not passed on, and a trailing newline is then cut off; if the
 * text would then equal the session's starting text, Escape is sent instead. The key state and the
 * last hooked editor are instance fields shared by every view subscribed to the same object.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewMemoRepositoryItem
    {
        /// <summary>
        /// Static, so the switch applies to every instance. It is read each time an editor is
        /// shown.
        /// </summary>
        public static bool ReturnTabTranslation;
        public static IBasisPfad BasisPfad;

        /// <summary>
        /// Per-session key state, reset by TranslateReturnToTab each time a memo editor is shown.
        /// </summary>
        private bool lastKeyWasReturnKey;
        private bool isFirstKey;
        /// <summary>
        /// Kept so the previous handler can be detached from the editor it was attached to.
        /// </summary>
        private MemoEdit returnTabEditor;
        private QueryProcessKeyEventHandler returnTabHandler;

        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            view.ShownEditor -= view_ShownEditor_LadenDerDatenDesRepositoryItems;
            view.ShownEditor += view_ShownEditor_LadenDerDatenDesRepositoryItems;
        }

        [ExcludeFromCodeCoverage]
        private void view_ShownEditor_LadenDerDatenDesRepositoryItems(object sender, EventArgs e)
        {
            if (!(sender is GridView view))
            {
                return;
            }
            
            MemoEdit memoEdit = view.ActiveEditor as MemoEdit;

            if (memoEdit == null)
                return;

            // A new initializer is created on every showing; its result is not kept here.
            new MemoPopUpInitializer(memoEdit.Properties, BasisPfad);
            if (ReturnTabTranslation)
            {
                TranslateReturnToTab(memoEdit);
            }
        }

        private void TranslateReturnToTab(MemoEdit memoEdit)
        {
            lastKeyWasReturnKey = false;
            isFirstKey = true;
            // Captured once per session so the text left after removing the last newline can be
            // compared with the text the editor started with.
            string initEditValue = memoEdit.Text;

            // The handler of the previous session is removed before a new one is added, so an
            // editor that is shown again keeps only one handler.
            if (returnTabEditor != null)
            {
                returnTabEditor.QueryProcessKey -= returnTabHandler;
            }
            returnTabHandler = (_, e) =>
            {
                bool keyIsReturnKey = e.KeyData == Keys.Return || e.KeyData == Keys.Return;

                if (keyIsReturnKey)
                {
                    // For the first key only, IsNeededKey decides whether the editor itself takes
                    // the Return.
                    if (isFirstKey)
                    {
                        e.IsNeededKey = IsTextSelektiert(memoEdit);
                    }
                    else
                    {
                        // Return after Return: the second one is not taken by the editor, and a
                        // trailing newline is handled. Example: starting text "ab" and Return
                        // pressed twice leaves "ab" plus a newline; removing it gives "ab", equal
                        // to the start, so Escape is sent.
                        if (lastKeyWasReturnKey)
                        {
                            ZweiAufeinanderfolgendeReturnsErkannt(memoEdit, initEditValue);
                            e.IsNeededKey = false;
                        }
                    }
                }

                // Any other key resets the sequence, so only directly consecutive Returns count.
                lastKeyWasReturnKey = keyIsReturnKey;
                isFirstKey = false;
            };
            returnTabEditor = memoEdit;
            memoEdit.QueryProcessKey += returnTabHandler;
        }

        [ExcludeFromCodeCoverage]
        private bool IsTextSelektiert(MemoEdit memoEdit)
        {
            return memoEdit.SelectionLength == 0;
        }

        private void ZweiAufeinanderfolgendeReturnsErkannt(MemoEdit memoEdit, string initEditValue)
        {
            string text = memoEdit.Text;
            if (text.EndsWith(Environment.NewLine))
            {
                EntferneÜberflüssigesReturn(memoEdit, initEditValue, text);
            }
        }

        private void EntferneÜberflüssigesReturn(MemoEdit memoEdit, string initEditValue, string text)
        {
            string textOhneReturn = RemoveReturnLine(text);
            if (textOhneReturn == initEditValue)
            {
                Undo();
            }
            else
            {
                memoEdit.EditValue = textOhneReturn;
            }
        }

        private string RemoveReturnLine(string text)
        {
            // Cuts exactly one Environment.NewLine from the end. It is only reached after
            // EndsWith(Environment.NewLine) was true, so the length cannot go negative. Example:
            // "ab" plus a two-character newline has length 4; 4 - 2 = 2 gives "ab".
            int laenge = text.Length - Environment.NewLine.Length;
            text = text.Substring(0, laenge);
            return text;
        }

        private void Undo()
        {
            // SendWait sends Escape to the focused control and waits until it has been processed.
            SendKeys.SendWait("{ESC}");
        }
    }
}
