/*
 * Shows the Auftrag, Nummer, Rechnungsart, Offen and Adresse columns, with Offen formatted as
 * currency. Each time the popup opens, the RechnungFilter condition is added to the data view's
 * row filter. For each view the configurator remembers the filter it found and the filter it set,
 * so a reopened popup rebuilds from the remembered base instead of stacking the condition again.
 * Opening the popup also turns on full-text search over all columns.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBRechnungConfigurator : DefaultLookUpEditConfigurator
    {
        List<string> fieldNames = new List<string>() { "Auftrag", "Nummer", "Rechnungsart", "Offen", "Adresse" };

        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            column.Visible = fieldNames.Contains(column.FieldName);
            if (column.FieldName == "Offen")
            {
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                column.DisplayFormat.FormatString = "C2";
            }
        }

        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            RepositoryItemGridLookUpEditBase repositoryControl = (RepositoryItemGridLookUpEditBase)repositoryLookUp;
            repositoryControl.Popup += Lookup_Popup;
        }

        /// <summary>
        /// Holds, per view, the row filter that the view had before this configurator added its
        /// condition.
        /// </summary>
        Dictionary<DataView, string> baseFilters = new Dictionary<DataView, string>();
        /// <summary>
        /// Holds, per view, the filter this configurator last wrote, so a filter replaced since
        /// then by other code can be recognised.
        /// </summary>
        Dictionary<DataView, string> appliedFilters = new Dictionary<DataView, string>();

        void Lookup_Popup(object sender, EventArgs e)
        {
            SearchLookUpEdit lookup = (SearchLookUpEdit)sender;
            DataView view = lookup.Properties.DataSource as DataView;
            // The filter is added to the filter the view had before the last popup, not to the previous result.
            string baseFilter;
            string applied;
            // The stored base is reused only while the view still carries the last applied filter.
            // For example, with base "a=1" and the view still at "(a=1) AND (r=2)", the base stays
            // "a=1". If the view's filter was changed in the meantime, its current filter becomes
            // the new base.
            if (!(appliedFilters.TryGetValue(view, out applied) && applied == view.RowFilter && baseFilters.TryGetValue(view, out baseFilter)))
                baseFilter = view.RowFilter;
            baseFilters[view] = baseFilter;
            string contofilter = ((RechnungFilter)FindFilter).GetFilter();
            string and = baseFilter.Length > 0 && contofilter.Length > 0 ? "AND" : string.Empty;
            view.RowFilter = and.Length > 0 ? $"({baseFilter}) {and} ({contofilter})" : $"{baseFilter} {contofilter}";
            appliedFilters[view] = view.RowFilter;
            RepositoryItemGridLookUpEditBase lkUp = (RepositoryItemGridLookUpEditBase)GetProperties(sender);
            CheckEdit checkEdit = GetCheckEdit(lookup);
            ActivateFulltextSearchOverAllColumns(lkUp.View, checkEdit);
        }
    }
}
