/*
 * Sets up a lookup whose search uses the supplied FirmaFilter and whose grid shows only the Name
 * column. Every other column is hidden after the base adjustment.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBFirmaLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
        List<string> fieldNames = new List<string>() { "Name" };

        public GBFirmaLookUpEditConfigurator(FirmaFilter firmaFilter)
        {
            // The caller's filter instance is stored as it is, so the caller and this lookup share
            // it.
            FindFilter = firmaFilter;
        }

        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            column.Visible = fieldNames.Contains(column.FieldName);
        }
    }
}
