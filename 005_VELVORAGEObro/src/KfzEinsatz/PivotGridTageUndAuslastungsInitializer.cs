/*
 * Supplies custom pivot summaries for the Arbeitstage and Auslastung data fields of the vehicle
 * usage pivot grid. The constructor hooks the grid's CustomSummary event. For either field, the
 * handler walks the cell's drill-down rows and asks the view model for each row's days and
 * workdays. It then stores the workday total, or a percentage computed from both totals. Summaries
 * of all other fields are left untouched.
 */
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ViewModels;
using System;
using DevExpress.PivotGrid.Internal;

namespace VELVORA.GEObüro.KfzEinsatz
{
    class PivotGridTageUndAuslastungsInitializer
    {
        /// <summary>
        /// Invoked again on every call, so the view model is only resolved while a summary is being
        /// computed.
        /// </summary>
        private readonly Func<KfzEinsatzViewModel> viewModel;
        private readonly IPivotGridField pivotGridFieldArbeitstage;
        private readonly IPivotGridField pivotGridFieldAuslastung;

        public PivotGridTageUndAuslastungsInitializer(PivotGridControl pivotGridControl1, Func<KfzEinsatzViewModel> viewModel, IPivotGridField pivotGridFieldArbeitstage, IPivotGridField pivotGridFieldAuslastung)
        {
            this.pivotGridFieldAuslastung = pivotGridFieldAuslastung;
            this.pivotGridFieldArbeitstage = pivotGridFieldArbeitstage;
            this.viewModel = viewModel;
            pivotGridControl1.CustomSummary += PivotGridControl1_CustomSummary;
        }

        private void PivotGridControl1_CustomSummary(object sender, PivotGridCustomSummaryEventArgs e)
        {
            if(!IsAuslastungsField(e) && !IsArbeitstageField(e))
                return;

            var data = e.CreateDrillDownDataSource();
            var (arbeitstageSumme, tageSumme) = SumData(data);
            if (IsAuslastungsField(e))
                e.CustomValue = viewModel().GetPercent(arbeitstageSumme, tageSumme);
            else
                e.CustomValue = arbeitstageSumme;
        }

        private bool IsArbeitstageField(PivotGridCustomSummaryEventArgs e)
        {
            return e.DataField == pivotGridFieldArbeitstage;
        }

        private bool IsAuslastungsField(PivotGridCustomSummaryEventArgs e)
        {
            return e.DataField == pivotGridFieldAuslastung;
        }

        private (int arbeitstage, int tage) SumData(PivotDrillDownDataSource data)
        {
            int arbeitstage = 0;
            int tage = 0;
            // Each drill-down row adds its Tage value and the workday count of its own month. For
            // example, two rows with 10 and 8 days in a month of 21 workdays return (42, 18).
            foreach (var row in data) {
                var data2 = new PivotDrillDownData((PivotDrillDownDataRow)row);
                tage += viewModel().GetDays(data2);
                arbeitstage += viewModel().GetWorkDays(data2);
            }

            return (arbeitstage, tage);
        }
    }
}
