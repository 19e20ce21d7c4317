/*
 * Sets up an offer lookup so that its dropdown grid shows only the columns named in fieldNames.
 * Every other column of the data source is hidden.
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
    public class GBAngebotConfigurator : DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// Field names whose columns stay visible. List.Contains compares exactly, so a column
		/// named "nummer" would not match "Nummer".
		/// </summary>
		List<string> fieldNames = new List<string> { "Auftrag", "Nummer" };

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			// Set after the base adjustment, so this value is the last word on visibility inside
			// this method.
			column.Visible = fieldNames.Contains(column.FieldName);
		}
    }
}
