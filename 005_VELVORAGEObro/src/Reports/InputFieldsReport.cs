/*
 * Writes the input fields of one control into a report as a single table, wrapping WritePaar
 * between an opening and a closing table tag.
 */
using VELVORA.Core;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Reports
{
    /// <summary>
    /// Ein Bericht über die Eingabefelder.
    /// </summary>
    public class InputFieldsReport : IReport
    {
        private readonly Control control;

        //---------------------------------------------
        public InputFieldsReport(Control control)
        //---------------------------------------------
        {
            this.control = control;
        }

        //---------------------------------------------
        public bool WriteReport(ReportWriter rp)
        //---------------------------------------------
        {
            rp.OpenTag("table");
            rp.WritePaar(control);
            rp.CloseTag();

            // Returns true unconditionally, since this method has no path that yields false.
            return true;
        }
    }
}
