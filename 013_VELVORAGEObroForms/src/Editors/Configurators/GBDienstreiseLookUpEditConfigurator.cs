/*
 * Sets up a business-trip lookup whose dropdown shows every column except ID. The list here is an
 * exclusion list, the reverse of the other configurators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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


namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBDienstreiseLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// Columns listed here are hidden. A column not listed stays visible, so new data columns
		/// appear automatically.
		/// </summary>
		List<string> hiddenFields = new List<string> { "ID" };

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			// Negated Contains: "ID" becomes invisible, while "Ziel" or any other field becomes
			// visible.
			column.Visible = !hiddenFields.Contains(column.FieldName);
		}
    }
}
