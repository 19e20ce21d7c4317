using System.Windows.Forms;

using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// A table object that prints either its current entry (the detail) or its whole list: printing
    /// asks which, and the subclass writes it in WriteReport(rp, detail).
    /// </summary>
    public class DetailListenDruckControl : GBObjekt
    {
        public override bool WriteReport(ReportWriter rp)
        {
            var antwort = MessageBox.Show(
                "Nur den aktuellen Eintrag drucken?\n\"Nein\" druckt die ganze Liste.",
                getTitel(),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

            if (antwort == DialogResult.Cancel)
            {
                return false;
            }

            return WriteReport(rp, antwort == DialogResult.Yes);
        }

        /// <summary>
        /// Writes the current entry (detail) or the whole list; the subclasses write their
        /// entries and then call this base, which adds nothing.
        /// </summary>
        public virtual bool WriteReport(ReportWriter rp, bool detail)
        {
            return true;
        }
    }
}
