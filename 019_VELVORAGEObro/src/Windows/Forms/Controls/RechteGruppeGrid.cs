/*
 * Grid over an array of access-right rows. It swallows Ctrl+C and, when a cell is toggled, writes
 * the inverse of the clicked cell's permission into that column for every selected row.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class RechteGruppeGrid : GBGrid
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Returning true marks Ctrl+C as handled, so the base class never processes it.
            if (keyData == (Keys.C | Keys.Control)) return true; ;
            return base.ProcessDialogKey(keyData);
        }


        /// <summary>
        /// Does nothing when the data source is not a GBZugriffsrecht array or the clicked column
        /// maps to no rights object.
        /// </summary>
        protected override void changeSelectedRows(int row, DataGridColumnStyle style)
        {
            GBZugriffsrecht[] r = this.DataSource as GBZugriffsrecht[];
            if (r == null) return;
            IRechteObjekt o = GBZugriffsrecht.getRechteObjekt(style.MappingName, r[row]);
            if (o == null) return;
            // The clicked row decides the new value for all selected rows. If it is currently
            // allowed, every selected row becomes disallowed, whatever its own state was.
            bool sel = !o.Erlaubt;
            int[] selRows = this.SelectedRowsIndices;
            for (int i = 0; i < selRows.Length; i++)
            {
                // The Aufrufen column switches every right of the row through SetAll instead of a
                // single rights object.
                if (style.MappingName == "Aufrufen")
                {
                    r[selRows[i]].SetAll(sel);
                }
                else
                {
                    IRechteObjekt ro = GBZugriffsrecht.getRechteObjekt(style.MappingName, r[selRows[i]]);
                    if (ro != null) ro.Erlaubt = sel;
                }
            }
            // Rebinds the updated array after all rows have been changed.
            this.DataSource = r;
        }
    }
}
