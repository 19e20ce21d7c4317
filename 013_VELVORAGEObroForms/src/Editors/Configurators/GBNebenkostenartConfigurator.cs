/*
 * Sets up an incidental-cost-type lookup that lists only unblocked types, hides the helper columns
 * and shows the Preis column as currency.
 */
using System.Collections.Generic;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBNebenkostenartConfigurator : DefaultLookUpEditConfigurator
    {
        public GBNebenkostenartConfigurator()
        {
			base.HiddenFields.AddRange(
				new[]	{	
							"GESPERRT", 
							"#ABRECHNUNGSART", 
							"#NEBENKOSTENGRUPPE" }
				);

			// A fixed condition with no company part. Every unblocked cost type is offered
			// regardless of the selected company.
			base.FindFilter = new WhereFilter("gesperrt=0");
        }

		protected override void AdjustColumn(GridColumn column)
		{
			base.AdjustColumn(column);
			// Only the "Preis" column is reformatted. All other columns keep the base formatting.
			if (column.FieldName == "Preis")
			{
				column.DisplayFormat.FormatType = FormatType.Numeric;
				// "C2" formats as currency with two decimals in the current culture. For example,
				// 12.5 appears as 12.50 plus the currency symbol.
				column.DisplayFormat.FormatString = "C2";
			}
		}
    }
}
