/*
 * Sets up a company lookup that uses an injected FirmaFilter as its find filter and shows only the
 * Name column in the dropdown.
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

using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBFirmaLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// The caller supplies the filter instance. Its initial filter input is the condition that
		/// only active companies are listed.
		/// </summary>
		public GBFirmaLookUpEditConfigurator(FirmaFilter firmaFilter)
		{
			base.FindFilter = firmaFilter;
		}

		/// <summary>
		/// Only the "Name" column stays visible. Matching is exact and case-sensitive.
		/// </summary>
		List<string> fieldNames = new List<string> { "Name" };

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			// Runs after the base adjustment, so this visibility value is the one that stays.
			column.Visible = fieldNames.Contains(column.FieldName);
		}
    }
}
