/*
 * Writes the crew entry screen into a report: first the date range as a small table, then the
 * employee grid and the activities grid, each under its own subtitle. Each grid's selection is
 * cleared before that grid is written. The method always reports success.
 */
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.TruppEingeben.Forms;

namespace VELVORA.GEObüro.TruppEingeben
{
    public class TruppEingebenReport : IReport
    {
        private readonly TruppEingebenControl truppEingebenControl;

        public TruppEingebenReport(TruppEingebenControl truppEingebenControl)
        {
            this.truppEingebenControl = truppEingebenControl;
        }
        public bool WriteReport(ReportWriter rp)
        {
            rp.OpenTag("table");
            rp.WritePaar("Datum", truppEingebenControl.DateEditVon);
            rp.WritePaar("bis", truppEingebenControl.DateEditBis, true);
            rp.CloseTag();
            rp.WriteSubTitel("Mitarbeiter");
            truppEingebenControl.GridViewTagestamm.ClearSelection();
            rp.Write(truppEingebenControl.GridControlTagestamm, false);
            rp.WriteSubTitel("Tätigkeiten");
            truppEingebenControl.GridViewTagezeile.ClearSelection();
            rp.Write(truppEingebenControl.GridControlTagezeile, false);
            return true;
        }

    }
}
