/*
 * Takes over Ctrl+V in a look-up editor. The key is marked handled, and a posted call then copies
 * the editor's text into its auto-search text and opens the popup.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer;

public class GridLookUpEditPasteInitializer
{
    public GridLookUpEditPasteInitializer(RepositoryItemPopupBaseAutoSearchEdit edit)
    {
        edit.KeyDown += Paste_KeyDown;
    }
    
    private void Paste_KeyDown(object sender, KeyEventArgs e)
    {
        var edit = (PopupBaseAutoSearchEdit) sender;

        // KeyData must be exactly Ctrl+V. With Shift or Alt also held, it does not match.
        if (e.KeyData == (Keys.V | Keys.Control))
        {
            e.Handled = true;

            edit.Parent.BeginInvoke(new Action(() =>
            {
                edit.AutoSearchText = edit.Text;
                edit.ShowPopup();
            }));
        }
    }
}
