/*
 * When nothing is selected, Space selects the list box's hot item and is marked handled. Once an
 * item is selected, Space passes through unchanged.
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
