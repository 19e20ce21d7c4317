/*
 * Shows only the BIC, Name and BLZ columns in the lookup grid and hides every other column after
 * the base adjustment.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBBlzLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
        List<string> fieldNames = new List<string>() { "BIC", "Name", "BLZ" };

        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            // The match is exact and case-sensitive.
            column.Visible = fieldNames.Contains(column.FieldName);
        }
    }
}
