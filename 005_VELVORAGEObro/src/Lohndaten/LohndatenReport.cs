/*
 * Writes the Lohndaten grid into a report. The view model's DoPapierExport flag chooses the mode.
 * In paper-export mode it first writes the billing period as a Start/Ende table. It then swaps the
 * grid's data source for the controller's paper-export table, clears the selection, writes the
 * grid and puts the previous source back, even if writing fails. Otherwise the grid is written as
 * it stands.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Lohndaten
{
    public class LohndatenReport
    {
        private readonly LohndatenViewModel lohndatenViewModel;
        private readonly LohndatenController lohndatenController;

        public LohndatenReport(LohndatenViewModel lohndatenViewModel, LohndatenController lohndatenController)
        {
            this.lohndatenViewModel = lohndatenViewModel;
            this.lohndatenController = lohndatenController;
        }

        public void WriteReport(ReportWriter reportWriter, GridControl gridControl)
        {
            if (lohndatenViewModel.DoPapierExport)
            {
                WriteAbrechnungszeitraum(reportWriter);
                WritePapierExport(reportWriter, gridControl);
            }
            else
            {
                reportWriter.Write(gridControl, false);
            }
        }

        private void WritePapierExport(ReportWriter reportWriter, GridControl gridControl)
        {
            // Kept so that the finally block can give the grid its on-screen data back once the
            // report has been written.
            var old = gridControl.DataSource;
            try
            {
                var dataSource = lohndatenController.GetPapierExportTable();
                SetDataSource(gridControl, dataSource);
                AlleZeilenFürAusgabeMarkieren(gridControl);
                GridViewAusgeben(reportWriter, gridControl);
            }
            finally
            {
                SetDataSource(gridControl, old);
            }           
        }

        private static void GridViewAusgeben(ReportWriter reportWriter, GridControl gridControl)
        {
            reportWriter.Write(gridControl, false);
        }

        /// <summary>
        /// The grid's main view must be a GridView; its row selection is cleared before the grid is
        /// written.
        /// </summary>
        private void AlleZeilenFürAusgabeMarkieren(GridControl gridControl)
        {
            ((GridView)gridControl.MainView).ClearSelection();
        }

        private void WriteAbrechnungszeitraum(ReportWriter reportWriter)
        {
            // The period is expected as two parts joined by one hyphen: "A-B" yields Start A and
            // Ende B. An empty period, one with no hyphen, or one with two hyphens (three parts)
            // writes nothing and raises no error.
            string zeitraum = lohndatenController.GetAbrechnungszeitraum();
            if (!string.IsNullOrEmpty(zeitraum))
            {
                // Ausgabe von=bis
                char[] delimiter = "-".ToCharArray();
                string[] parts = zeitraum.Split(delimiter);
                if (parts.Length == 2)
                {
                    reportWriter.WriteSubTitel("Abrechnungszeitraum");
                    reportWriter.OpenTag("table");
                    reportWriter.WritePaar("Start:", parts[0]);
                    reportWriter.WritePaar("Ende:", parts[1]);
                    reportWriter.CloseTag();
                }
            }
        }

        private void SetDataSource(GridControl gridControl, object dataSource)
        {
            // Columns are cleared and the source is set to null before the new one is assigned, so
            // no columns of the previous source remain. BeginUpdate/EndUpdate keep the grid from
            // redrawing in between.
            gridControl.BeginUpdate();
            try
            {                
                ((GridView)gridControl.MainView).Columns.Clear();
                gridControl.DataSource = null;
                gridControl.DataSource = dataSource;
            }
            finally
            {
                gridControl.EndUpdate();
            }
        }
    }
}
