/*
 * Decides whether a delete menu item is enabled. Without a selection, the current row alone
 * decides through AbrechnungsHelper.CanDeleteRow. With a selection, the item is allowed as soon as
 * one selected row can be deleted. The delegates are evaluated each time Allowed is read, so the
 * answer tracks the grid's current state.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class DeleteBerechnungPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly AbrechnungsHelper abrechnungsHelper;
        private readonly Func<bool> existSelection;
        private readonly Func<System.Data.DataRow> getRow;
        private readonly Func<System.Data.DataRow[]> getSelectedRows;

        public bool Allowed { get { return CanDelete(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public DeleteBerechnungPolicy(ToolStripMenuItem item, AbrechnungsHelper abrechnungsHelper, Func<System.Data.DataRow> getRow, 
            Func<bool> existSelection, Func<System.Data.DataRow[]> getSelectedRows)
        {
            this.getSelectedRows = getSelectedRows;
            this.existSelection = existSelection;
            this.getRow = getRow;
            this.abrechnungsHelper = abrechnungsHelper;
            Tag = item;
        }

        private bool CanDelete()
        {
            // The current row is fetched even when a selection exists, although only the
            // no-selection branch uses it.
            var row = getRow();
            if(!existSelection())
                return abrechnungsHelper.CanDeleteRow(row);

            // Stays false for an empty selection. For example, with selected rows A (not
            // deletable) and B (deletable), the loop stops at B and returns true.
            bool result = false;
            foreach(var selectedRow in getSelectedRows())
            {
                if(abrechnungsHelper.CanDeleteRow(selectedRow))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
