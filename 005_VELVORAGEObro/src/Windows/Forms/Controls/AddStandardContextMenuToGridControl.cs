using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraGrid;

using VELVORA.GEObüro.Factories;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Gives the grids of a control the standard context menu (copy, export and the other general
    /// entries); the column manager of a grid provider decides which entries the rows allow.
    /// </summary>
    public static class AddStandardContextMenuToGridControl
    {
        public static void Process(Control control)
        {
            if (control == null)
            {
                return;
            }

            var autoGridColumnManager = (control as IGridControlProvider)?.AutoGridColumnManager;

            foreach (var gridControl in GridControlsOf(control))
            {
                gridControl.CreateOrGetContextMenu().AddStandard(gridControl, autoGridColumnManager);
            }
        }

        private static IEnumerable<GridControl> GridControlsOf(Control control)
        {
            if (control is GridControl gridControl)
            {
                yield return gridControl;
                yield break;
            }

            foreach (Control child in control.Controls)
            {
                foreach (var grid in GridControlsOf(child))
                {
                    yield return grid;
                }
            }
        }
    }
}
