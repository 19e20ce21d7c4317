/*
 * Account-data lookup configuration that shows only the Ansatznr and Ansatzname columns.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class GBRechnungsdatenLookUpEditConfigurator : VELVORA.Core.Forms.Editors.DefaultLookUpEditConfigurator
    {
        private List<string> fieldNames = new List<string>() {  "Ansatznr", "Ansatzname" };
        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            // Exact, case-sensitive match on the field name; every other column is hidden.
            column.Visible = fieldNames.Contains(column.FieldName);
        }
    }
}
