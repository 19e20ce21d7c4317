/*
 * Shows only the Auftrag and Nummer columns in the lookup grid and hides every other column after
 * the base adjustment has run.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBAngebotConfigurator : DefaultLookUpEditConfigurator
    {
        List<string> fieldNames = new List<string> { "Auftrag", "Nummer" };


        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            // The field name must match exactly, including case, so a column named "nummer" stays
            // hidden.
            column.Visible = fieldNames.Contains(column.FieldName);
        }
    }
}
