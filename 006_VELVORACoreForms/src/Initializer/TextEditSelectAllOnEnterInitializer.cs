/*
 * Selects the whole text when the editor is entered. BeginInvoke posts the selection to the
 * message queue, so it runs after the current Enter processing has finished.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditSelectAllOnEnterInitializer
    {

        public TextEditSelectAllOnEnterInitializer(RepositoryItemTextEdit edit)
        {
            edit.Enter += Edit_Enter;
        }

        private void Edit_Enter(object sender, EventArgs e)
        {
            var edit = (TextEdit)sender;
            // The post is made only when the editor sits on a form whose handle exists; otherwise
            // nothing is selected.
            if (edit.FindForm()?.IsHandleCreated ?? false)
            {
                edit.BeginInvoke(new MethodInvoker(() =>
                {
                    edit.SelectionStart = 0;
                    edit.SelectionLength = edit.Text.Length;
                }));
            }
        }
    }
}
