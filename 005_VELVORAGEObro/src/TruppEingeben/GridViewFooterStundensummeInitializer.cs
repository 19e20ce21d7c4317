/*
 * Adds hour totals to the footer of the daily-lines grid, once, just before its columns first
 * load. The worked-hours total is a custom summary whose value comes from the view model's
 * Gesamtstunden, while the billable hours use a plain column sum. Both totals are recomputed when
 * an hours, start, end or pause cell is edited and after every controller load, so the footer
 * follows the view model's figures.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.BL.TruppEingeben;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.XtraGrid;
using System;

namespace VELVORA.GEObüro.TruppEingeben
{
    public class GridViewFooterStundensummeInitializer
    {
        private readonly AutoGridColumnInitializer autoGridColumnInitializer1;
        private readonly GridView gridView1;
        private readonly TruppEingebenViewModel viewModel;
        private GridColumnSummaryItem itemGesamtstunden;
        private GridColumnSummaryItem itemGesamtstundenAbzurechnen;

        public GridViewFooterStundensummeInitializer(AutoGridColumnInitializer autoGridColumnInitializer,
            GridView gridView,
            TruppEingebenViewModel viewModel)
        {
            autoGridColumnInitializer1 = autoGridColumnInitializer;

            this.gridView1 = gridView;
            this.viewModel = viewModel;
            autoGridColumnInitializer1.BeforeLoad += AutoGridColumnInitializer1_BeforeLoad;
        }

        /// <summary>
        /// Unsubscribing first means the summary items and event handlers are added only once, even
        /// if BeforeLoad is raised again later.
        /// </summary>
        private void AutoGridColumnInitializer1_BeforeLoad(object sender, EventArgs e)
        {
            autoGridColumnInitializer1.BeforeLoad -= AutoGridColumnInitializer1_BeforeLoad;
            var nameGesamtstunden = nameof(ITagezeileNodeItem.StundenGeleistet);
            var nameGesamtstundenAbzurechnen = nameof(ITagezeileNodeItem.StundenAbzurechnen);

            itemGesamtstunden = gridView1.Columns[nameGesamtstunden].Summary.Add(DevExpress.Data.SummaryItemType.Custom, nameGesamtstunden, "Geleistet: {0:N2} h");
            itemGesamtstundenAbzurechnen = gridView1.Columns[nameGesamtstundenAbzurechnen].Summary.Add(DevExpress.Data.SummaryItemType.Sum, nameGesamtstundenAbzurechnen, "Abzurechnen: {0:N2} h");
            gridView1.CustomSummaryCalculate += GridView1_CustomSummaryCalculate_GesamtstundenAnzeige;
            gridView1.CellValueChanged += GridView1_CellValueChanged_ForUpdateGesamtstunden;
            gridView1.OptionsView.ShowFooter = true;
            // After each Loaded event the refresh is posted with BeginInvoke to run later on the
            // grid control's thread. It is also called once right away so the footer is filled
            // immediately.
            var updateTotalSummary = new Action(() => gridView1.UpdateTotalSummary());
            viewModel.Controller.Loaded += (_, __) => gridView1.GridControl.BeginInvoke(updateTotalSummary);
            updateTotalSummary();
        }

        /// <summary>
        /// Start, end and pause are included because editing them changes the hour totals even
        /// though they are not summed columns themselves.
        /// </summary>
        private void GridView1_CellValueChanged_ForUpdateGesamtstunden(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var fieldName = e.Column.FieldName;
            if (fieldName == nameof(ITagezeileNodeItem.StundenGeleistet)
                || fieldName == nameof(ITagezeileNodeItem.StundenAbzurechnen)
                || fieldName == nameof(ITagezeileNodeItem.Start)
                || fieldName == nameof(ITagezeileNodeItem.Bis)
                || fieldName == nameof(ITagezeileNodeItem.Pause))
            {
                ((GridView)sender).UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Only at the Finalize step of a total summary is the value set, taken straight from the
        /// view model's totals instead of accumulated row by row; group summaries and the earlier
        /// steps are left untouched.
        /// </summary>
        private void GridView1_CustomSummaryCalculate_GesamtstundenAnzeige(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if (e.IsTotalSummary)
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    var gridSummaryItem = (GridSummaryItem)e.Item;

                    if (gridSummaryItem.IsEquals(itemGesamtstunden))
                    {
                        e.TotalValue = viewModel.Gesamtstunden;
                    }
                    else if (gridSummaryItem.IsEquals(itemGesamtstundenAbzurechnen))
                    {
                        e.TotalValue = viewModel.GesamtstundenAbzurechnen;
                    }
                }
            }
        }
    }
}
