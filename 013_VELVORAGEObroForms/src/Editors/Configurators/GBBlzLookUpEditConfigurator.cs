/*
 * Sets up a bank-code lookup whose dropdown shows only the BIC, Name and BLZ columns and hides
 * every other column of the data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Properties;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;


namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBBlzLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// Only columns whose field name matches one of these entries exactly, including case, stay
		/// visible.
		/// </summary>
		List<string> fieldNames = new List<string> { "BIC", "Name", "BLZ" };

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			// Set after the base adjustment, so this visibility value is the one left on the
			// column when the method returns.
			column.Visible = fieldNames.Contains(column.FieldName);
		}
    }
}
