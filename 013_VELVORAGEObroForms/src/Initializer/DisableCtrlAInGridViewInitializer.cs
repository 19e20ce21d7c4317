/*
 * Makes Ctrl+A do nothing in the given grid view by marking that key press as handled in KeyDown.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer;

public class DisableCtrlAInGridViewInitializer
{
    public DisableCtrlAInGridViewInitializer(GridView view)
    {
        view.KeyDown += (sender, e) =>
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                e.Handled = true;
            }
        };
    }
}
