/*
 * Sets up a vehicle lookup that finds only unblocked vehicles of the selected company and shows a
 * fixed set of descriptive columns in the dropdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VELVORA.Core.Forms.Editors;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBKraftfahrzeugConfigurator : DefaultLookUpEditConfigurator
    {
        public GBKraftfahrzeugConfigurator(IFirmaSelection firmaSelection)
        {
			// The generated WhereFilter reads the company each time it filters, so a later change
			// of company takes effect without building a new configurator.
			WhereFilterGenerator generator = new WhereFilterGenerator();
			base.FindFilter = generator.CreateFirmaAndGesperrtFilter(firmaSelection);
        }

		/// <summary>
		/// Only columns named here are shown. Others, such as the company or blocked flag used by
		/// the filter, are hidden by omission.
		/// </summary>
		List<string> fieldNames = new List<string> { "Name", "Begründung_nötig", "privat", "Fahrer", "Instrument", "Fahrzeugart", "Sortierung" };

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			// Runs after the base adjustment, so this visibility value is the final one set here.
			column.Visible = fieldNames.Contains(column.FieldName);
		}
    }
}
