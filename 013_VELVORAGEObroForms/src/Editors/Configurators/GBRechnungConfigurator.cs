/*
 * Sets up an invoice lookup that shows a fixed set of columns with the open amount as currency.
 * Each time the popup opens it adds the invoice condition from a RechnungFilter to the data view.
 * Two dictionaries keyed by DataView remember, for each view, the filter the condition was added
 * to and the filter that resulted. Those two values decide whether the next popup starts again
 * from the remembered filter or from whatever the view now holds. After filtering, full-text
 * search over all columns is turned on for the popup grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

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
	public class GBRechnungConfigurator : DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// Only these columns stay visible in the dropdown. Matching is exact and case-sensitive.
		/// </summary>
		List<string> fieldNames = new List<string> { "Auftrag", 
			"Nummer",	"Rechnungsart", 
			"Offen", "Adresse",};

		protected override void AdjustColumn(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			base.AdjustColumn(column);
			column.Visible = fieldNames.Contains(column.FieldName);

			// Formatting is applied whether or not the column is visible. It matters only for
			// "Offen", which is in the list.
			if (column.FieldName == "Offen")
			{
				column.DisplayFormat.FormatType = FormatType.Numeric;
				column.DisplayFormat.FormatString = "C2";
			}
		}

		protected override void ConfigureBase(RepositoryItem repositoryLookUp)
		{
			base.ConfigureBase(repositoryLookUp);
			// The cast throws InvalidCastException unless the item is a
			// RepositoryItemSearchLookUpEdit.
			RepositoryItemSearchLookUpEdit srlookUpEdit = (RepositoryItemSearchLookUpEdit)repositoryLookUp;
			srlookUpEdit.Popup += new EventHandler(Lookup_Popup);
		}

		/// <summary>
		/// The filter each view had before the invoice condition was added, kept per view so that
		/// several editors can share this configurator.
		/// </summary>
		private Dictionary<DataView, string> baseFilters = new Dictionary<DataView, string>();
		/// <summary>
		/// The exact RowFilter written at the last popup for each view. Comparing against it shows
		/// whether anything else changed the view since then.
		/// </summary>
		private Dictionary<DataView, string> appliedFilters = new Dictionary<DataView, string>();

		private void Lookup_Popup(object sender, EventArgs e)
		{
			SearchLookUpEdit lookUpEdit = (SearchLookUpEdit)sender;
			DataView view = lookUpEdit.Properties.DataSource as DataView;
			// The condition is added to the filter the view had before the last popup, not to the previous result.
			string baseFilter;
			string applied;
			// The stored base is reused only when the view still holds exactly the filter written
			// last time. With base "A" and condition "B" the view holds "(A) AND (B)", and the
			// next popup again yields "(A) AND (B)". If other code has set "C", then "C" becomes
			// the new base.
			if (!(appliedFilters.TryGetValue(view, out applied) && applied == view.RowFilter && baseFilters.TryGetValue(view, out baseFilter)))
				baseFilter = view.RowFilter;
			baseFilters[view] = baseFilter;
			// FindFilter must be a RechnungFilter. Otherwise the cast throws, and the RowFilter
			// change above has already been stored.
			string myFilter = ((RechnungFilter)FindFilter).GetFilter();
			string and = (baseFilter.Length > 0 && myFilter.Length > 0) ? "AND" : string.Empty;

			view.RowFilter = (and.Length > 0) ? $"({baseFilter}) {and} ({myFilter})" : $"{baseFilter} {myFilter}";
			// Recorded after assignment so that the next popup can recognise its own result.
			appliedFilters[view] = view.RowFilter;
			RepositoryItemGridLookUpEditBase properties = (RepositoryItemGridLookUpEditBase)GetProperties(sender);
			CheckEdit ceLive = GetCheckEdit(lookUpEdit);
			// Uses the live-search check box of this editor, so the setting follows the editor
			// that raised the popup.
			ActivateFulltextSearchOverAllColumns(properties.View, ceLive);
		}
	}
}
