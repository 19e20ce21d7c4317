/*
 * Makes an editor process one chosen key combination itself rather than leaving it to the
 * surrounding container.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;


namespace VELVORA.Core.Forms.Behaviors
{
    /// <summary>
    /// Tasten zur Aktivierung des QueryKey-Ereignis-Aufrufes
    /// </summary>
    public class RepositoryItemActivateQueryKey
    {
        private Keys keys;

        public RepositoryItemActivateQueryKey(RepositoryItem item, Keys keys)
        {
            this.keys = keys;
            item.QueryProcessKey += Control_QueryProcessKey;
        }

        private void Control_QueryProcessKey(object sender, QueryProcessKeyEventArgs e)
        {
            // KeyData includes modifiers, so Keys.Enter does not match Ctrl+Enter.
            if (e.KeyData == keys)
            {
                e.IsNeededKey = true;
            }
        }
    }
}
