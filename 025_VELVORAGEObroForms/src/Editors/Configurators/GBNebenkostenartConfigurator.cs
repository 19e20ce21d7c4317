using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    /// <summary>
    /// Additional-cost-type lookup that excludes blocked types and formats the price as currency.
    /// </summary>
    public class GBNebenkostenartConfigurator : DefaultLookUpEditConfigurator
    {
        public GBNebenkostenartConfigurator()
        {
            HiddenFields.AddRange(new List<string> { "GESPERRT", "#ABRECHNUNGSART", "#NEBENKOSTENGRUPPE" });
            FindFilter = new WhereFilter("gesperrt=0");
        }

        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            if (column.FieldName == "Preis")
            {
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // "C2" uses the current culture's currency with two decimals, e.g. 12.5 shows as
                // 12,50 € in a German culture.
                column.DisplayFormat.FormatString = "C2";
            }
        }
    }
}
