/*
 * While isUserEditing returns true, entering an editor with an empty string value fills it with
 * the NullValuePrompt text as a real value. Leaving while the value still equals that prompt sets
 * it back to null.
 */
using DevExpress.XtraEditors;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditPrompt2TextInitializer
    {
        public TextEditPrompt2TextInitializer(TextEdit edit, Func<Boolean> isUserEditing)
        {
            edit.Enter += (_, __) =>
            {
                if (!isUserEditing())
                {
                    return;
                }
                if (string.IsNullOrEmpty(edit.EditValue as String))
                {
                    edit.EditValue = edit.Properties.NullValuePrompt;
                }
            };
            edit.Leave += (_, __) =>
            {
                if (!isUserEditing())
                {
                    return;
                }
                // The match must be exact, so any edit to the prompt text keeps the edited value.
                if (edit.Properties.NullValuePrompt.Equals(edit.EditValue))
                {
                    edit.EditValue = null;
                }
            };
        }
    }
}
