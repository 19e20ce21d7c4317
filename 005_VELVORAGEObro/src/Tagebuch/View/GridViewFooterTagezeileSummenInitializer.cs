/*
 * Adds footer totals for worked hours, hours to bill and overtime to a diary grid, but defers this
 * setup until the column initializer raises BeforeLoad, so the columns exist. The two custom
 * totals are filled in from the view model's precomputed values during the grid's custom summary
 * calculation, not from the grid rows. Totals are recalculated when a time-related cell changes
 * and again after the view model's controller reports Loaded.
 */
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Tagebuch.View
{
    class GridViewFooterTagezeileSummenInitializer
    {
        private readonly AutoGridColumnInitializer autoGridColumnInitializer1;
        private readonly GridView gridView1;
        private readonly GBTagebuchViewModel viewModel;

        private GridColumnSummaryItem itemÜberstunden;
        private GridColumnSummaryItem itemGesamtstunden;
        private GridColumnSummaryItem itemGesamtstundenAbzurechnen;

        public GridViewFooterTagezeileSummenInitializer(AutoGridColumnInitializer autoGridColumnInitializer, GridView gridView, GBTagebuchViewModel viewModel)
        {
            this.autoGridColumnInitializer1 = autoGridColumnInitializer;
            this.gridView1 = gridView;
            this.viewModel = viewModel;
            // Setup needs the columns by field name, so it waits for this event instead of running
            // in the constructor.
            autoGridColumnInitializer1.BeforeLoad += AutoGridColumnInitializer1_BeforeLoad;
        }

        private void AutoGridColumnInitializer1_BeforeLoad(object sender, EventArgs e)
        {
            // Detaching first makes the setup run only once, even if BeforeLoad is raised again.
            autoGridColumnInitializer1.BeforeLoad -= AutoGridColumnInitializer1_BeforeLoad;
            var summaryOnStundenGeleistetColumn = nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.StundenGeleistet);
            var summaryOnStundenAbzurechnenColumn = nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.StundenAbzurechnen);
            // Overtime and worked hours are both attached to the StundenGeleistet column. The
            // CustomSummaryCalculate handler tells them apart by the stored item references, so
            // these fields must be assigned before the first recalculation.
            itemGesamtstunden = gridView1.Columns[summaryOnStundenGeleistetColumn].Summary.Add(SummaryItemType.Custom, summaryOnStundenGeleistetColumn, "Geleistet: {0:N2} h");
            // This total is a plain Sum type, unlike the two custom items, which take their values
            // from the view model.
            itemGesamtstundenAbzurechnen = gridView1.Columns[summaryOnStundenAbzurechnenColumn].Summary.Add(SummaryItemType.Sum, summaryOnStundenAbzurechnenColumn, "Abzurechnen: {0:N2} h");
            itemÜberstunden = gridView1.Columns[summaryOnStundenGeleistetColumn].Summary.Add(SummaryItemType.Custom, summaryOnStundenGeleistetColumn, "Überstunden: {0:N2} h");
            this.gridView1.CustomSummaryCalculate += GridView1_CustomSummaryCalculate;
            gridView1.CellValueChanged += GridView1_CellValueChanged;
            gridView1.OptionsView.ShowFooter = true;
            Action updateGrid = () => gridView1.UpdateTotalSummary();
            // Loaded may be raised off the UI thread, so the refresh is posted through BeginInvoke
            // to the grid control's thread.
            viewModel.Controller.Loaded += (_, __) => gridView1.GridControl.BeginInvoke(updateGrid);
            // Runs once immediately so the footer shows values before the first Loaded
            // notification.
            updateGrid();
        }

        private void GridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only edits to hours, start, end or break trigger a recalculation; other columns
            // leave the footer as it is.
            switch (e.Column.FieldName)
            {
                case nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.StundenGeleistet):
                case nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.StundenAbzurechnen):
                case nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.Start):
                case nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.Bis):
                case nameof(global::VELVORA.GEObüro.Contracts.DAL.ITagezeileNodeItem.Pause):
                    ((GridView)sender).UpdateTotalSummary();
                    break;
            }
        }

        private void GridView1_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {
            // The view model's figures are written only at the Finalize step of total summaries.
            // Group summaries and the Start/Calculate steps leave the value untouched.
            if (e.IsTotalSummary && e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                var item = (GridSummaryItem)e.Item;
                if (item.IsEquals(itemÜberstunden))
                {
                    e.TotalValue = viewModel.Überstunden;
                    return;
                }
                if (item.IsEquals(itemGesamtstunden))
                {
                    e.TotalValue = viewModel.Gesamtstunden;
                    return;
                }
                if (item.IsEquals(itemGesamtstundenAbzurechnen))
                {
                    e.TotalValue = viewModel.GesamtstundenAbzurechnen;
                    return;
                }
            }
        }
    }
}
