using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Nebenkosten
{
    /// <summary>
    /// Writes the incidental costs that are entered, as their grid shows them.
    /// </summary>
    public class NebenkostenEingebenReport : IReport
    {
        private readonly NebenkostenEingebenControl control;

        public NebenkostenEingebenReport(NebenkostenEingebenControl control)
        {
            this.control = control;
        }

        public bool WriteReport(ReportWriter rp)
        {
            // Selected rows would otherwise appear highlighted in the report.
            control.GridView.ClearSelection();
            rp.Write(control.GridControl, false);
            return true;
        }
    }
}
