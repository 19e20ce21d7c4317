/*
 * Lets Space select the hot item (HotItemIndex) of a ListBoxControl that has no selection yet; the
 * key is marked handled only in that case.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class ListBoxSpaceFirstSelectionInitializer 
    {
        public ListBoxSpaceFirstSelectionInitializer(ListBoxControl listBox)
        {
            listBox.KeyDown += (e, args) =>
            {
                if (args.KeyData == Keys.Space && listBox.SelectedIndex == -1)
                {
                    listBox.SelectedIndex = listBox.HotItemIndex;
                    args.Handled = true;
                }
            };
        }
    }
}
