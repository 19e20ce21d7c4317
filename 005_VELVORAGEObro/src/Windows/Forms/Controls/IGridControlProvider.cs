/*
 * Exposes a DevExpress GridControl together with its AutoGridColumnManager.
 */
using DevExpress.XtraGrid;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public interface IGridControlProvider
    {
        GridControl GridControl { get; }

        AutoGridColumnManager AutoGridColumnManager { get; }
    }
}
