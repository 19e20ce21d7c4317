/*
 * Clears the text selection whenever an editor created from the repository item gains focus.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Behaviors
{
    public class TextEditDeselectWhileEnter
    {
        public TextEditDeselectWhileEnter(RepositoryItemTextEdit itemTextEdit)
        {
            itemTextEdit.Enter += Editor_GotFocus;
        }

        private void Editor_GotFocus(object sender, System.EventArgs e)
        {
            // The as-cast expects a TextEdit; any other sender would be null here.
            var edit = sender as TextEdit;
            // BeginInvoke queues the deselect to run after the Enter event's handling completes
            // rather than inside it.
            edit.BeginInvoke(new MethodInvoker(delegate { edit.DeselectAll(); }));
        }
    }
}
